using System;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.VelveDor.Base;
using BrireTo.SDK.VelveDor.Utilities;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.VelveDor.ViewModels
{
    /// <summary>
    /// A meter that keeps its clock and run state the common way: the meter's time is shown in the
    /// PC's zone, and its run state is changed by run, stop and pause.
    /// </summary>
    public abstract class GeneralMeterViewModel : MeterViewModelBase
    {
        public override async Task SetTimeProperties(uint seconds, uint microseconds)
        {
            MeterEpoch = seconds;
            Tuple<string, string> times = await GetPcMeterStatusDateTime(seconds, microseconds).ConfigureAwait(false);
            FormattedPcTime = times.Item1;
            FormattedMeterTime = times.Item2;
        }

        public override Task<Tuple<string, string>> GetPcMeterStatusDateTime(uint seconds, uint microseconds) =>
            Task.FromResult(MeterRunStateCommands.FormatPcAndMeterTime(seconds, microseconds));

        public override Task<JObject> SetRunState(int runState) => MeterRunStateCommands.SetRunState(Model, runState);

        public override Task<JsonResponse> SetRunStateAsync(RunState state) => MeterRunStateCommands.SetRunStateAsync(Model, state);
    }

    /// <summary>
    /// A meter of the first Spartan generation (and the older models), which the application keeps
    /// in its own meter collection.
    /// </summary>
    public class Spartan1ViewModel : GeneralMeterViewModel, ILegacyCompliant
    {
        /// <summary>
        /// Whether the meter is reached over its own connection (the Spartan 1 protocol).
        /// </summary>
        public bool HasSpartan1Communication => Connection?.Connection != null;

        public bool IsUpdating => IsUpdateInProgress;
    }

    /// <summary>
    /// A model 831C meter; its view shows more when it is extended.
    /// </summary>
    public class M831CMeterViewModel : GeneralMeterViewModel
    {
        private bool _isExtended;

        /// <summary>
        /// Whether the meter's view shows its extended measurements.
        /// </summary>
        public bool IsExtended
        {
            get => _isExtended;
            set => SetProperty(ref _isExtended, value);
        }
    }
}
