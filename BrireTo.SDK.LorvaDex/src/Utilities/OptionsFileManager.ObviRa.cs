/*
 * Typed access to named options in the Settings subkey. Get returns the type's default when a
 * value is missing or does not convert. GetOrSet stores the given default in that case, including
 * when a stored value exists but fails to convert, which overwrites it. TryGet decides how to read
 * the stored token based on its JSON type and T, and Store mirrors it: simple values go through
 * Set, while other values are kept as JSON under a "Data" entry.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    /// <summary>
    /// Options read by name from the "Settings" subkey, typed.
    /// </summary>
    public partial class OptionsFileManager
    {
        public T Get<T>(string valName)
        {
            return TryGet(valName, out T value) ? value : default;
        }

        public T GetOrSet<T>(string valName, T defaultValue)
        {
            if (TryGet(valName, out T value))
            {
                return value;
            }
            // Store ignores null, so a null default is returned without anything being written.
            Store(valName, defaultValue);
            return defaultValue;
        }

        private string SettingsPath(string valName) =>
            System.IO.Path.Combine(KeyRootPath ?? string.Empty, KeyBasePath ?? string.Empty, SettingsSubKey, valName);

        private bool TryGet<T>(string valName, out T value)
        {
            value = default;
            if (string.IsNullOrWhiteSpace(valName))
            {
                return false;
            }
            JToken stored;
            lock (_lock)
            {
                stored = (_data?[SettingsPath(valName)] as JObject)?["Value"];
            }
            if (stored == null || stored.Type == JTokenType.Null)
            {
                return false;
            }
            try
            {
                if (stored.Type == JTokenType.String)
                {
                    // Set keeps text with the quotes it was written with.
                    string text = stored.Value<string>();
                    if (text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"')
                    {
                        text = text.Substring(1, text.Length - 2);
                    }
                    if (typeof(T) == typeof(string))
                    {
                        value = (T)(object)text;
                        return true;
                    }
                    // Nullable<T> is read as its underlying type, so int? accepts "5".
                    Type target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
                    if (target.IsEnum)
                    {
                        // Enum.Parse ignores case and also accepts numbers, so "2" gives the enum
                        // member whose value is 2.
                        value = (T)Enum.Parse(target, text, true);
                        return true;
                    }
                    // Converted with invariant culture: "1.5" reads as 1.5 for double whatever the
                    // current culture.
                    if (target.IsPrimitive || target == typeof(decimal))
                    {
                        value = (T)Convert.ChangeType(text, target, CultureInfo.InvariantCulture);
                        return true;
                    }
                    // Anything else was stored as JSON text.
                    value = JToken.Parse(text).ToObject<T>();
                    return true;
                }
                // Numbers, booleans, and JSON written by Store's "Data" branch are read here
                // directly.
                value = stored.ToObject<T>();
                return true;
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is JsonException || ex is ArgumentException || ex is OverflowException)
            {
                // Only these exception types count as unreadable; any other type reaches the
                // caller.
                return false;
            }
        }

        private void Store<T>(string valName, T value)
        {
            if (string.IsNullOrWhiteSpace(valName) || value == null)
            {
                return;
            }
            Type target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            // decimal is not primitive, so it takes the JSON branch and is read back through
            // ToObject.
            if (target.IsPrimitive || target == typeof(string) || target.IsEnum)
            {
                Set(SettingsSubKey, valName, value);
                return;
            }
            // Set writes other types as their ToString text, so arrays and objects are kept as JSON.
            string text;
            lock (_lock)
            {
                _data[SettingsPath(valName)] = new JObject
                {
                    ["Type"] = "Data",
                    ["Value"] = JToken.FromObject(value)
                };
                // The text is captured under the lock so the written file matches a single state
                // of _data, and the caller blocks until the write finishes.
                text = _data.ToString();
            }
            _dataStore.WriteBytesAsync(text).Wait();
        }
    }
}
