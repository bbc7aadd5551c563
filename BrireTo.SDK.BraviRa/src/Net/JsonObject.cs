using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.BraviRa.Net
{
    /// <summary>
    /// A meter's device configuration as JSON. Configurations come in two layouts: flat, or with
    /// the values in an "info" object; <see cref="DetectFormat"/> finds which, and the meter type
    /// and version are then read from the right place.
    /// </summary>
    public class JsonObject
    {
        private static readonly string[] s_typeKeys = { "meter_type", "meterType", "type" };
        private static readonly string[] s_versionKeys = { "version", "firmware_version", "fw_version" };

        private readonly JObject _root;
        private JObject _values;

        public JsonObject(string json)
        {
            JObject root = null;
            if (!string.IsNullOrWhiteSpace(json))
            {
                try
                {
                    root = JToken.Parse(json) as JObject;
                }
                catch (JsonException)
                {
                    root = null;
                }
            }
            _root = root ?? new JObject();
            _values = _root;
        }

        /// <summary>
        /// True when the values sit in an "info" object rather than at the top.
        /// </summary>
        public bool IsNested { get; private set; }

        /// <summary>
        /// Looks where the configuration keeps its values.
        /// </summary>
        public void DetectFormat()
        {
            IsNested = _root["info"] is JObject info && !s_typeKeys.Any(k => _root[k] != null) && s_typeKeys.Concat(s_versionKeys).Any(k => info[k] != null);
            _values = IsNested ? (JObject)_root["info"] : _root;
        }

        /// <summary>
        /// The meter type named by the configuration; null when it names none.
        /// </summary>
        public string MeterType => First(s_typeKeys);

        /// <summary>
        /// The firmware version the configuration is for; null when it names none.
        /// </summary>
        public string GetVersion() => First(s_versionKeys);

        private string First(string[] keys)
        {
            JToken value = keys.Select(k => _values[k]).FirstOrDefault(v => v != null && v.Type != JTokenType.Null);
            return value?.ToString();
        }
    }
}
