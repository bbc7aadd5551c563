using System;
using System.Collections.Generic;
using System.Globalization;

namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// One event of a record: when it started, how long it lasted, its level, and the named
    /// settings the meter stored with it. Settings are kept as text and read with a default for
    /// keys the file did not hold.
    /// </summary>
    [Serializable]
    public class EventInfo
    {
        private readonly Dictionary<string, string> _settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public int Number { get; set; }

        /// <summary>
        /// Start in seconds since the Unix epoch.
        /// </summary>
        public long StartTime { get; set; }

        /// <summary>
        /// Duration in seconds.
        /// </summary>
        public float Duration { get; set; }

        public float Leq { get; set; }

        public float MaxLevel { get; set; }

        public IReadOnlyDictionary<string, string> Settings => _settings;

        public void SetValue(string key, string value)
        {
            _settings[key] = value;
        }

        public bool HasValue(string key) => _settings.ContainsKey(key);

        /// <summary>
        /// The setting as an integer, or defaultValue when it is missing or not a number.
        /// </summary>
        public int Int(string key, int defaultValue)
        {
            return _settings.TryGetValue(key, out var text)
                && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value)
                ? value
                : defaultValue;
        }

        /// <summary>
        /// The setting as a float, or defaultValue when it is missing or not a number.
        /// </summary>
        public float Float(string key, float defaultValue)
        {
            return _settings.TryGetValue(key, out var text)
                && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value)
                ? value
                : defaultValue;
        }
    }
}
