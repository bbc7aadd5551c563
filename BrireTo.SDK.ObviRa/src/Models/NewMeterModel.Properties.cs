/*
 * Each override hands its call straight to an inherited helper, as the 831A model does for the
 * same three members.
 */
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using BrireTo.SDK.LorvaDex.Interface;

namespace BrireTo.SDK.ObviRa.Models
{
    public partial class NewMeterModel
    {
        /// <summary>
        /// Unlike the 730 model, no settings re-read follows reading all properties.
        /// </summary>
        public override Task GetAllProperties() => ReadAllPropertiesAsync();

        public override Task<JObject> GetProperties(PropSetType propSet) => ReadPropertiesAsync(propSet);

        public override Task ToggleMeterRunState(int option) => ChangeMeterState(option, MeterRunState);
    }
}
