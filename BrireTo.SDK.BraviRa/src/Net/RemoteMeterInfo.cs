using BrireTo.SDK.LorvaDex.Legacy;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace BrireTo.SDK.BraviRa.Net
{
    /// <summary>
    /// What the download server knows of a meter: its type and option letter.
    /// </summary>
    public class RemoteMeterInfo
    {
        [JsonProperty("type")]
        [JsonConverter(typeof(StringEnumConverter))]
        public MeterType Type { get; set; }

        [JsonProperty("option")]
        public string Option { get; set; }
    }
}
