using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.ObviRa.Base;

namespace BrireTo.SDK.ObviRa.Models
{
    /// <summary>
    /// The 730 meter of the Spartan family. Its settings are read through the model's
    /// <see cref="SpartanMeterModelBase.NetComm"/>.
    /// </summary>
    public class M730MeterModel : SpartanMeterModelBase
    {
        public M730MeterModel()
        {
            IsSpartan = true;
            IsSpartan730 = true;
            IsDosimeter = true;
        }

        public override async Task GetAllProperties()
        {
            await ReadAllPropertiesAsync();
            await Synchronize();
        }

        public override Task<JObject> GetProperties(PropSetType propSet) => ReadPropertiesAsync(propSet);

        public override Task ToggleMeterRunState(int option) => ChangeMeterState(option, MeterRunState);

        /// <summary>
        /// Reads the meter's settings again into <see cref="MeterModelBase.MeasPropsJson"/>; the
        /// settings are kept as they were when the meter refuses.
        /// </summary>
        public async Task Synchronize()
        {
            var response = await NetComm.SendCommand(CommConstants.GET_SETTINGS, CancellationToken.None);
            if (response.Json is JObject settings)
                MeasPropsJson = settings;
        }
    }
}
