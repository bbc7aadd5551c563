using System.Reactive;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.VelveDor.Base;
using BrireTo.SDK.VelveDor.Interface;
using ReactiveUI;

namespace BrireTo.SDK.VelveDor.Utilities
{
    /// <summary>
    /// The connection of a Spartan meter view model, told by the model made for the meter it
    /// reaches: the x21 meters and the other Spartans are of the third Spartan generation, the x21
    /// meters take their settings by protocol function 12, the others by function 17.
    /// </summary>
    public class SpartanConnectionManager : ISpartanConnectionManager
    {
        private readonly MeterViewModelBase _meter;

        public SpartanConnectionManager(MeterViewModelBase meter)
        {
            _meter = meter;
            ConnectingCommand = ReactiveCommand.CreateFromTask(async () =>
            {
                IMeterModel model = _meter.Model;
                if (model != null)
                {
                    await model.RefreshStatus(default(StatusInfo)).ConfigureAwait(false);
                }
            });
        }

        public MeterType DetailedMeterType =>
            _meter.Model?.IsSpartan == true || _meter.Model?.IsSpartanX21 == true ? MeterType.Spartan3 : _meter.MeterType;

        public bool SupportsF12 => _meter.Model?.IsSpartanX21 == true;

        public bool SupportsF17 => _meter.Model?.IsSpartan == true && !SupportsF12;

        /// <summary>
        /// Reaches the meter: asks the model for the meter's status over its connection.
        /// </summary>
        public ReactiveCommand<Unit, Unit> ConnectingCommand { get; }
    }
}
