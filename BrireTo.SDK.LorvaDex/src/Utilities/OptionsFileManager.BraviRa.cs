/*
 * Reads and writes options in _data, a flat JSON object keyed by whole paths built with
 * Path.Combine from KeyRootPath, KeyBasePath, a subkey and the option name. Each entry holds its
 * value under "Value". Typed properties read through GetValue and fall back to fixed defaults when
 * a value is missing or does not parse. RemoveDevice deletes a device's entries and writes the
 * whole JSON back through _dataStore.
 */
using System;
using System.Globalization;
using System.Linq;
using BrireTo.SDK.LorvaDex.Core;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    /// <summary>
    /// Options by name, kept in the same JSON as the other options: each value is stored under
    /// root\base\subKey\name with the general settings in the "Settings" subkey.
    /// </summary>
    public partial class OptionsFileManager
    {
        private const string SettingsSubKey = "Settings";
        private const string DevicesSubKey = "Devices";

        public string GetValue(OptionKey key, string subKey = null)
        {
            // The key uses the platform's directory separator, so the same option has a different
            // key on systems with a different separator.
            string path = System.IO.Path.Combine(KeyRootPath ?? string.Empty, KeyBasePath ?? string.Empty, subKey ?? SettingsSubKey, key.ToString());
            JToken value;
            lock (_lock)
            {
                value = (_data?[path] as JObject)?["Value"];
            }
            if (value == null || value.Type == JTokenType.Null)
            {
                return null;
            }
            // Non-string values come back as invariant text; a stored number 30 is returned as
            // "30".
            if (value.Type != JTokenType.String)
            {
                return Convert.ToString(((JValue)value).Value, CultureInfo.InvariantCulture);
            }
            // Set keeps text with the quotes it was written with.
            string text = value.Value<string>();
            // Only one pair of enclosing quotes is stripped: "\"abc\"" becomes abc, while a lone
            // "\"" is returned unchanged.
            return text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"' ? text.Substring(1, text.Length - 2) : text;
        }

        public void SetValue<T>(T value, OptionKey key, string subKey = null)
        {
            Set(subKey ?? SettingsSubKey, key.ToString(), value);
        }

        public string TriggerTime => GetValue(OptionKey.TriggerTime) ?? "2:00";

        public int TriggerWindow => ReadInt(OptionKey.TriggerWindow, 30);

        /// <summary>
        /// Clamped to 1..65535: a stored 70000 gives 65535, 0 gives 1, and a missing value gives
        /// 49152.
        /// </summary>
        public ushort HighPort => (ushort)Math.Max(1, Math.Min(ushort.MaxValue, ReadInt(OptionKey.HighPort, 49152)));

        public int NetworkRetestCount => ReadInt(OptionKey.NetworkRetestCount, 3);

        public bool PerformRTCCorrection => ReadBool(OptionKey.PerformRTCCorrection, true);

        public bool KeepUSBDeviceTimeAccurate => ReadBool(OptionKey.KeepUSBDeviceTimeAccurate, true);

        public void RemoveDevice(string backingFile)
        {
            if (string.IsNullOrWhiteSpace(backingFile))
            {
                return;
            }
            // Devices are keyed by file name without extension, so "meter7.dat" from any folder
            // maps to Devices\meter7.
            string prefix = System.IO.Path.Combine(KeyRootPath ?? string.Empty, KeyBasePath ?? string.Empty, DevicesSubKey,
                System.IO.Path.GetFileNameWithoutExtension(backingFile));
            string text;
            lock (_lock)
            {
                // Matches the prefix itself or paths under it; the separator check stops "meter7"
                // from matching "meter70".
                var stored = _data.Properties()
                    .Where(p => p.Name.Equals(prefix, StringComparison.OrdinalIgnoreCase)
                             || p.Name.StartsWith(prefix + System.IO.Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                    .ToList();
                if (stored.Count == 0)
                {
                    return;
                }
                stored.ForEach(p => p.Remove());
                text = _data.ToString();
            }
            // The JSON is captured under the lock, then written outside it while the caller blocks
            // until the write finishes. Nothing is written when no entry matched.
            _dataStore.WriteBytesAsync(text).Wait();
        }

        private int ReadInt(OptionKey key, int defaultValue)
        {
            return int.TryParse(GetValue(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : defaultValue;
        }

        /// <summary>
        /// Quotes were already stripped by GetValue, so "\"true\"" reads as true; the match is
        /// case-insensitive.
        /// </summary>
        private bool ReadBool(OptionKey key, bool defaultValue)
        {
            return bool.TryParse(GetValue(key), out bool value) ? value : defaultValue;
        }
    }
}
