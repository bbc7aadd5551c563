/*
 * Keeps the SDK's options in one in-memory table, keyed by slash-joined paths built from the
 * class's root and base paths. SetValue and GetValue store option keys as invariant text under a
 * sub-key, "Settings" when none is given. Get and GetOrSet store JSON under the bare name instead.
 * The typed properties parse the stored text and fall back to fixed defaults.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Net.NetworkInformation;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Utilities;
using GalaSoft.MvvmLight.Ioc;
using Newtonsoft.Json;

namespace DrariTec.Utilities
{
    /// <summary>
    /// The options the SDK reads, kept by name for the life of the app, with the same defaults as
    /// the desktop options file.
    /// </summary>
    public partial class PersistenceManagerMobile
    {
        /// <summary>
        /// Keys compare ignoring case, so "Settings/HighPort" and "settings/highport" name one
        /// entry; the concurrent dictionary lets several threads read and write without a lock.
        /// </summary>
        private readonly ConcurrentDictionary<string, string> _values = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string OptionsFileVersion => "4";

        public ILogProvider LogProvider => LDApp.Instance.LogProvider;

        public IDataStoreProvider Provider =>
            SimpleIoc.Default.IsRegistered<IDataStoreProvider>() ? SimpleIoc.Default.GetInstance<IDataStoreProvider>() : null;

        public string GetValue(OptionKey key, string subKey = null)
        {
            return _values.TryGetValue(Path(subKey ?? "Settings", key.ToString()), out var value) ? value : null;
        }

        public void SetValue<T>(T value, OptionKey key, string subKey = null)
        {
            var path = Path(subKey ?? "Settings", key.ToString());
            // Invariant-culture text lets ReadInt and ReadBool parse the value the same way
            // whatever the phone's culture; the change event carries the full path.
            _values[path] = Convert.ToString(value, CultureInfo.InvariantCulture);
            _optionsChanged?.Invoke(this, new OptionChangeType { KeyName = path, ValueChange = true });
        }

        public T Get<T>(string valName)
        {
            // The bare name is the key here, not a path, so this never sees values that SetValue
            // stored; a missing name gives default(T), such as 0 for StatusInterval.
            return _values.TryGetValue(valName ?? string.Empty, out var json) ? JsonConvert.DeserializeObject<T>(json) : default;
        }

        public T GetOrSet<T>(string valName, T defaultValue)
        {
            if (_values.TryGetValue(valName ?? string.Empty, out var json))
                return JsonConvert.DeserializeObject<T>(json);
            // Storing the default means a later Get of this name returns it rather than
            // default(T).
            _values[valName] = JsonConvert.SerializeObject(defaultValue);
            return defaultValue;
        }

        public void SetPath(string subKey, string pathName, string path)
        {
            _values[Path(subKey, pathName)] = path;
        }

        public void RemoveDevice(string backingFile)
        {
            if (string.IsNullOrWhiteSpace(backingFile))
                return;
            // Every entry whose key begins with the device's path goes, named by the file name
            // without extension: "data/meter1.db" gives the prefix ending "Devices/meter1".
            var prefix = Path("Devices", System.IO.Path.GetFileNameWithoutExtension(backingFile));
            foreach (var key in _values.Keys.Where(k => k.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)).ToList())
                _values.TryRemove(key, out _);
        }

        public string TriggerTime => GetValue(OptionKey.TriggerTime) ?? "2:00";

        public int TriggerWindow => ReadInt(OptionKey.TriggerWindow, 30);

        /// <summary>
        /// The value is clamped to 1..65535 before the cast, so a setting of 70000 becomes 65535
        /// instead of wrapping, and 0 becomes 1.
        /// </summary>
        public ushort HighPort => (ushort)Math.Max(1, Math.Min(ushort.MaxValue, ReadInt(OptionKey.HighPort, 49152)));

        public int NetworkRetestCount => ReadInt(OptionKey.NetworkRetestCount, 3);

        public bool PerformRTCCorrection => ReadBool(OptionKey.PerformRTCCorrection, true);

        public bool KeepUSBDeviceTimeAccurate => ReadBool(OptionKey.KeepUSBDeviceTimeAccurate, true);

        public int StatusInterval => Get<int>(nameof(StatusInterval));

        public bool IsConnectedToInternet => NetworkInterface.GetIsNetworkAvailable();

        public int DownloadFileRefreshDays => Get<int>(nameof(DownloadFileRefreshDays));

        public ExportScheme ExportScheme => Get<ExportScheme>(nameof(ExportScheme)) ?? new ExportScheme();

        /// <summary>
        /// Null or empty parts are skipped: root "A", no base, sub-key "Settings" and name "X" give
        /// "A/Settings/X".
        /// </summary>
        private string Path(string subKey, string name) =>
            string.Join("/", new[] { _keyRootPath, _keyBasePath, subKey, name }.Where(p => !string.IsNullOrEmpty(p)));

        private int ReadInt(OptionKey key, int defaultValue) =>
            int.TryParse(GetValue(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : defaultValue;

        private bool ReadBool(OptionKey key, bool defaultValue) =>
            bool.TryParse(GetValue(key), out var value) ? value : defaultValue;
    }
}
