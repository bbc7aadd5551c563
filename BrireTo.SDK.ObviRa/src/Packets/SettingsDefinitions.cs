using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace BrireTo.SDK.ObviRa.Packets
{
    /// <summary>
    /// The ids a meter gives its settings in packets, by setting name (case ignored). The app loads
    /// them from the meter's settings list with <see cref="Define"/>.
    /// </summary>
    public static class SettingsDefinitions
    {
        private static readonly ConcurrentDictionary<string, byte> s_ids =
            new ConcurrentDictionary<string, byte>(StringComparer.OrdinalIgnoreCase);

        public static void Define(string name, byte id)
        {
            if (string.IsNullOrWhiteSpace(name))
                throw new ArgumentException("A setting needs a name.", nameof(name));

            s_ids[name] = id;
        }

        public static void Define(IEnumerable<KeyValuePair<string, byte>> definitions)
        {
            foreach (var definition in definitions)
                Define(definition.Key, definition.Value);
        }

        public static bool IsDefined(string name) => name != null && s_ids.ContainsKey(name);

        /// <summary>
        /// The id of the setting; throws for a setting that was not defined.
        /// </summary>
        public static byte GetSettingId(string name)
        {
            if (name != null && s_ids.TryGetValue(name, out var id))
                return id;

            throw new KeyNotFoundException($"No packet id is defined for the setting \"{name}\".");
        }
    }
}
