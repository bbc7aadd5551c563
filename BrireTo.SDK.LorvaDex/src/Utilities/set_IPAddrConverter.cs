using System;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    /// <summary>
    /// Convert from an IPAddress object to a string that can be written into the JSON file
    /// </summary>
    public partial class set_IPAddrConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (writer == null)
                return;

            var ipAddr = value as IPAddress;

            // Maybe an empty object
            string data;
            if (ipAddr == null)
                data = string.Empty;
            else
                data = ipAddr.ToString();

            // The address is written in the same wrapped form OptionsFileManager uses for strings,
            // so a null value becomes "\"\"".
            JObject tmp = new JObject
            {
                ["Type"] = "Data",
                ["Value"] = $"\"{data}\""
            };

            serializer.Serialize(writer, tmp);
        }

        public override bool CanConvert(Type objectType)
        {
            return typeof(IPAddress).IsAssignableFrom(objectType);
        }

        /// <summary>
        /// Reads the wrapped form that WriteJson writes; an empty address reads as null.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            var token = JToken.Load(reader);
            var data = (token.Type == JTokenType.Object ? (string)token["Value"] : (string)token)?.Trim('"');
            return string.IsNullOrEmpty(data) ? null : IPAddress.Parse(data);
        }
    }
}
