using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using BrireTo.SDK.LorvaDex.Interface;

namespace BrireTo.SDK.ObviRa.Base
{
    /// <summary>
    /// Reading the meter's property sets, for the models whose meters answer the SDK's property
    /// functions.
    /// </summary>
    public abstract partial class MeterModelBase
    {
        /// <summary>
        /// Reads one property set and applies it to the model; null when the meter refused.
        /// </summary>
        protected async Task<JObject> ReadPropertiesAsync(PropSetType propSet)
        {
            var response = await CallSdkAsync("GetProperties", new Dictionary<string, object> { ["set"] = (int)propSet });
            if (!response.Success || !(response.Json is JObject properties))
                return null;

            await ParseJson(properties);
            return properties;
        }

        /// <summary>
        /// Reads all the meter's properties: the "system" part becomes <see cref="SystemPropsJson"/>,
        /// the "measurement" part <see cref="MeasPropsJson"/>, and both are applied to the model.
        /// </summary>
        protected async Task ReadAllPropertiesAsync()
        {
            var response = await CallSdkAsync("GetAllProperties");
            if (!response.Success || !(response.Json is JObject all))
                return;

            if (all["system"] is JObject system)
            {
                SystemPropsJson = system;
                await ParseJson(system);
            }
            if (all["measurement"] is JObject measurement)
            {
                MeasPropsJson = measurement;
                await ParseJson(measurement);
            }
        }
    }
}
