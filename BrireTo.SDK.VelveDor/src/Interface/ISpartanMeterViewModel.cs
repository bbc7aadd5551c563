using System.Threading.Tasks;
using BrireTo.SDK.ObviRa.Interface;
using BrireTo.SDK.VelveDor.Utilities;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.VelveDor.Interface
{
    /// <summary>
    /// A Spartan meter of the device panel, whose settings are read and written as JSON and whose
    /// variables are set one by one.
    /// </summary>
    public interface ISpartanMeterViewModel : IMeterViewModel
    {
        ISpartanConnectionManager ConnectionManager { get; }

        ISpartanMeterModel Meter { get; }

        /// <summary>
        /// The meter's settings ("SpartanConfig" and its groups).
        /// </summary>
        Task<JObject> GetSettingsObject();

        /// <summary>
        /// Keeps <paramref name="settings"/> as the meter's settings.
        /// </summary>
        void SetSettingsObject(JObject settings);

        /// <summary>
        /// Sends one variable command; null when the meter gave no answer.
        /// </summary>
        Spartan3ProtocolSegment? SetVariable(string command);
    }

    /// <summary>
    /// A model 730 meter.
    /// </summary>
    public interface IM730MeterViewModel : ISpartanMeterViewModel
    {
    }

    /// <summary>
    /// A meter of the x21 family, which has a memory card.
    /// </summary>
    public interface IMx21MeterViewModel : IM730MeterViewModel
    {
    }
}
