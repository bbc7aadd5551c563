/*
 * Keeps program options as one JSON object read from a data store, and writes the whole object
 * back after each Set or SetPath. Set keys its entries by paths built from a root path, a base
 * path and subkeys. When the store signals a change, the manager waits one second, reloads, and
 * raises OptionsChanged for each top-level key that changed or disappeared, then replaces the
 * object. A shared busy flag batches these reloads and makes SetPath and the enum
 * DeleteSubkeyValue skip while one is pending. A lock stops Set and the reload from editing the
 * object at the same time.
 */
using GalaSoft.MvvmLight.Ioc;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    public partial class OptionsFileManager : IPersistenceManager, IDisposable
    {
        /// <summary>
        /// Top-level keys are whole option paths, and Set stores Type/Value objects under them. A
        /// reload swaps in a new object rather than editing this one.
        /// </summary>
        private JObject _data;
        private IDataStore _dataStore;
        /// <summary>
        /// Busy flag shared by the change watcher, SetPath and the enum DeleteSubkeyValue. While
        /// one of them holds it, change notifications are dropped and those two methods return
        /// without acting.
        /// </summary>
        private bool _refreshing = false;
        public event EventHandler<OptionChangeType> OptionsChanged;

        /// <summary>
        /// Guards _data while Set stores and serializes an entry, and while a reload compares and
        /// swaps it.
        /// </summary>
        private object _lock = new object();

        [PreferredConstructor]
        public OptionsFileManager(IDataStoreProvider dataStoreProvider, ILdEnvironment ldEnvironment)
        {
            // Must be assigned before Initialize, which reads LocalAppSoftware from it for the
            // root path.
            _ldEnvironment = ldEnvironment;
            Initialize(dataStoreProvider.CreateDefaultDataStore());
        }

        public OptionsFileManager(IDataStore dataStore, ILdEnvironment ldEnvironment)
        {
            _ldEnvironment = ldEnvironment;
            Initialize(dataStore);
        }

        public OptionsFileManager(IPersistenceManager other, IDataStoreProvider dataStoreProvider, ILdEnvironment ldEnvironment)
        {
            _ldEnvironment = ldEnvironment;
            // Opens a store for the other manager's options version. The other manager's paths are
            // copied after Initialize, so they replace the defaults that Initialize set.
            Initialize(dataStoreProvider.CreateDataStore(other.OptionsFileVersion));
            KeyRootPath = other.KeyRootPath;
            KeyBasePath = other.KeyBasePath;
        }

        /// <summary>
        /// Reads the store synchronously and parses the bytes as UTF-8 JSON, or starts from an
        /// empty object when the store returns null. It then sets the default paths and subscribes
        /// to changes. A read or parse failure propagates out of the constructor.
        /// </summary>
        private void Initialize(IDataStore dataStore)
        {
            _dataStore = dataStore;
            try
            {
                Task<byte[]> jsonBytes = _dataStore.ReadBytesAsync();
                jsonBytes.Wait();
                if (jsonBytes.Result != null)
                {
                    string json = Utils.ByteArrayUTF8ToString(jsonBytes.Result);
                    _data = JObject.Parse(json);
                }
                else
                {
                    _data = new JObject();
                }

                KeyRootPath = _ldEnvironment.LocalAppSoftware;
                KeyBasePath = @"Options";
                SetupFileSystemWatcher();
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void SetupFileSystemWatcher()
        {
            _dataStore.DataChanged += (s, e) => {
                if (_refreshing == true)
                    return;
                _refreshing = true;
                // Notifications that arrive during this one-second delay are ignored, so a burst
                // of changes ends in one reload that reads the latest content.
                System.Threading.Tasks.Task.Delay(TimeSpan.FromSeconds(1)).ContinueWith(t =>
                {
                    // Once disposed, the manager no longer follows the file, nor a reload waiting.
                    if (_disposedValue)
                        return;
                    // The lock keeps Set from editing the data while it is compared and replaced.
                    try
                    {
                        lock (_lock)
                        {
                            var loadTask = _dataStore.ReadBytesAsync();
                            loadTask.Wait();
                            var jsonString = Utils.ByteArrayUTF8ToString(loadTask.Result);
                            var newData = JObject.Parse(jsonString);
                            ISet<string> keys = new HashSet<string>();
                            foreach (var record in newData)
                            {
                                var keyName = record.Key;
                                var itemData = record.Value.ToString();
                                // Entries are compared by their serialized text. A key absent from
                                // the current data gives null here, so newly added keys are also
                                // reported as value changes.
                                var storedItemData = _data[keyName]?.ToString();
                                if (itemData != storedItemData)
                                {
                                    // Handlers run on the delayed task's thread while the lock is
                                    // held, so a Set on another thread waits until they return.
                                    OptionsChanged?.Invoke(this, new OptionChangeType() { KeyName = record.Key, ValueChange = true });
                                }
                                keys.Add(record.Key);
                            }
                            foreach (var record in _data)
                            {
                                if (!keys.Contains(record.Key))
                                {
                                    OptionsChanged?.Invoke(this, new OptionChangeType() { KeyName = record.Key, Deleted = true });
                                }
                            }
                            // The reloaded object replaces the old one, so in-memory edits that
                            // were never written to the store, such as those made by the Delete
                            // methods, are lost.
                            _data = newData;
                        }
                    }
                    finally
                    {
                        // Also after a failed read, e.g. of a file still being written, so the
                        // next change notification reloads.
                        _refreshing = false;
                    }
                });
            };
        }

        public string OptionsFileVersion => "4";

        public string KeyRootPath { get; set; }
        public string KeyBasePath { get; set; }
        public string KeyCurrPath {
            get
            {
                return System.IO.Path.Combine(KeyRootPath, KeyBasePath);
            }
            private set
            {
                // The private setter splits the value at \Options\. For example,
                // C:\App\Options\Meters gives root C:\App and base Options\Meters, where the +1
                // skips the leading backslash. A value without \Options\ makes IndexOf return -1,
                // and Substring then throws.
                KeyRootPath = value.Substring(0, value.IndexOf("\\Options\\"));
                KeyBasePath = value.Substring(value.IndexOf("\\Options\\") + 1);
            }
        }

        /// <summary>
        /// Can this user revert the registry into a Manufacturing state
        /// </summary>
        public bool InManufacturing
        {
            get
            {
                var taskUser = _ldEnvironment.CurrentUserName();
                taskUser.Wait();
                string user = taskUser.Result;
                string userLower = user.ToLower();
                // The test is a case-insensitive substring match, so a user named Calibration01
                // qualifies.
                return userLower.Contains("manufacturing") || userLower.Contains("sampleclient") || userLower.Contains("samplereseller") || userLower.Contains("calibration");
            }
        }

        /// <summary>
        /// Deletes all stored subkeys below a path
        /// </summary> 
        public void DeleteAllSubkeys(string subKey, string altKeyBasePath = "")
        {
            if (string.IsNullOrWhiteSpace(subKey)) return;

            try
            {
                string path;
                // A non-blank altKeyBasePath replaces KeyBasePath for this call only.
                if (!string.IsNullOrWhiteSpace(altKeyBasePath))
                    path = System.IO.Path.Combine(KeyRootPath, altKeyBasePath, subKey);
                else
                    path = System.IO.Path.Combine(KeyRootPath, KeyBasePath, subKey);

                if (!string.IsNullOrEmpty(path))
                {
                    // Reset the file watcher
                    if (_ldEnvironment.AppMode == AppModeType.Development)
                    {                        
                        // In development mode, when the app is not a clone, the store is pointed
                        // at its key with _Clone removed before the edit. For example, the key
                        // Opts_Clone becomes the path Opts.
                        if(_ldEnvironment.IsClone == false)
                        {
                            // reset to non-clone settings
                            string nonCloneKey = _dataStore.Key.Replace(@"_Clone", @"");
                            _dataStore.Path = nonCloneKey;
                        }
                    }
                    
                    // Remove all subkeys
                    var result = _data[path] as JObject;
                    // Only an object stored under exactly this path is emptied, and its key stays
                    // with an empty object. Nothing is written to the store, so the change lasts
                    // only if a later Set or SetPath writes before a reload replaces the data.
                    if (result != null)
                    {
                        result.RemoveAll();
                    }
                }
            }
            catch (Exception e)
            {
                // Every failure, including a null root or base path rejected by Path.Combine,
                // surfaces as this wrapping exception.
                throw new Exception("Unable to delete all subkeys from options file.", e);
            }
        }

        /// <summary>
        /// Deletes a single subkey below a path
        /// </summary>
        public void DeleteSubkeyValue<K>(string subKey, K val) where K : System.Enum
        {
            // While a reload is pending, this returns without deleting. Otherwise it holds the
            // busy flag for the delete, so notifications in that window are dropped. The enum
            // value is passed by its member name.
            if (_refreshing == true)
                return;
            _refreshing = true;
            try
            {
                DeleteSubkeyValue(subKey, val.ToString());
            }
            finally
            {
                _refreshing = false;
            }
        }

        /// <summary>
        /// Deletes a single subkey below a path
        /// </summary>
        public void DeleteSubkeyValue(string subKey, string val)
        {
            if (string.IsNullOrWhiteSpace(subKey) || string.IsNullOrWhiteSpace(val)) return;

            try
            {
                string path = System.IO.Path.Combine(KeyRootPath, KeyBasePath, subKey);

                if (!string.IsNullOrEmpty(path))
                {
                    // Reset the file watcher
                    if (_ldEnvironment.AppMode == AppModeType.Development)
                    {                        
                        if(_ldEnvironment.IsClone == false)
                        {
                            // reset to non-clone settings
                            string nonCloneKey = _dataStore.Key.Replace(@"_Clone", @"");
                            _dataStore.Path = nonCloneKey;
                        }
                    }
                    
                    // Find the subkey and delete it
                    var result = _data[path] as JObject;
                    // A missing val, or one whose value is not an object or an array, gives null
                    // to RemoveElement. The walk then throws, and the failure surfaces as the
                    // exception below. As in DeleteAllSubkeys, nothing is written to the store.
                    if (result != null)
                    {
                        // Delete what was found
                        RemoveElement(result[val]);
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("Unable to delete subkey from options file.", e);
            }
        }

        /// <summary>
        /// Sets a single path below .../Options/Paths (and forced everything to be lower case)
        /// </summary>
        public void SetPath(string subKey, string pathName, string path)
        {
            if (string.IsNullOrWhiteSpace(subKey) || string.IsNullOrWhiteSpace(path)) return;

            try
            {
                // A pending reload makes this return without setting anything.
                if (_refreshing == true)
                    return;
                _refreshing = true;
                // Unlike Set, this key gets no root or base prefix: subKey User gives the key
                // User\Paths.
                string tmpPath = System.IO.Path.Combine(subKey, "Paths");

                if (!string.IsNullOrEmpty(path))
                {
                    // Reset the file watcher
                    if (_ldEnvironment.AppMode == AppModeType.Development)
                    {                        
                        if(_ldEnvironment.IsClone == false)
                        {
                            // reset to non-clone settings
                            string nonCloneKey = _dataStore.Key.Replace(@"_Clone", @"");
                            _dataStore.Path = nonCloneKey;
                        }
                    }
                    
                    // Only an existing entry is updated: the pathName property must already hold
                    // an object, and its Value becomes the lower-cased path, for example c:\data
                    // for C:\Data. When nothing matches, nothing is added, but the whole object is
                    // still written.
                    if (_data[tmpPath] is JObject result)
                    {
                        foreach (KeyValuePair<string, JToken> pair in result)
                        {
                            if (pair.Key == pathName && pair.Value is JObject jVal)
                            {
                                jVal["Value"] = path.ToLower();
                            }
                        }
                    }
                    // This blocks on the write. Notifications that arrive before the flag is
                    // cleared below are dropped.
                    Task task = _dataStore.WriteBytesAsync(_data.ToString());
                    task.Wait();
                    _refreshing = false;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Unable to find or add a path in options file.", e);
            }
        }
        
        public void Set<K, T>(string subKey, K valName, T val) where K : System.Enum
        {
            Set(subKey, valName.ToString(), val);
        }
        
        public void Set<T>(string subKey, string valName, T val)
        {
            if (string.IsNullOrWhiteSpace(subKey) || string.IsNullOrWhiteSpace(valName)) return;
            
            try
            {
                // The key joins root, base, subKey and valName. For example, C:\App, Options,
                // Meter and Port give C:\App\Options\Meter\Port on Windows.
                string path = System.IO.Path.Combine(KeyRootPath, KeyBasePath, subKey, valName);

                if (!string.IsNullOrEmpty(path))
                {
                    // Reset the file watcher
                    if (_ldEnvironment.AppMode == AppModeType.Development)
                    {                        
                        if(_ldEnvironment.IsClone == false)
                        {
                            // reset to non-clone settings
                            string nonCloneKey = _dataStore.Key.Replace(@"_Clone", @"");
                            _dataStore.Path = nonCloneKey;
                        }
                    }
                    
                    // Write one or more values to the memory store then append these
                    if (typeof(T) == typeof(System.Boolean) || typeof(T) == typeof(System.Int16) || typeof(T) == typeof(System.Int32) || typeof(T) == typeof(System.Int64) ||
                        typeof(T) == typeof(System.UInt16) || typeof(T) == typeof(System.UInt32) || typeof(T) == typeof(System.UInt64) ||
                        typeof(T) == typeof(System.Byte) || typeof(T) == typeof(System.SByte) || typeof(T) == typeof(System.Double) || typeof(T) == typeof(System.Single))
                    {
                        // Bool and the listed numeric types are stored as JSON values, so 2390
                        // becomes Type Data, Value 2390. Any other type, such as decimal, char or
                        // an enum, takes the string branch.
                        JObject result = new JObject
                        {
                            ["Type"] = "Data",
                            ["Value"] = new JValue(val)
                        };
                        string text;
                        lock (_lock)
                        {
                            _data[path] = result;
                            text = _data.ToString();
                        }
                        Task task = _dataStore.WriteBytesAsync(text);
                        task.Wait();
                    }
                    else
                    {
                        // Assume we are working with a string
                        string strVal = $"\"{val.ToString()}\"";
                        // The stored string keeps the added quotes, so abc is stored with its
                        // quote characters inside the value, the same wrapped form that
                        // set_IPAddrConverter writes. A null val throws at ToString and surfaces
                        // as the wrapping exception.
                        JObject result = new JObject
                        {
                            ["Type"] = "Data",
                            ["Value"] = new JValue(strVal)
                        };
                        string text;
                        lock (_lock)
                        {
                            _data[path] = result;
                            text = _data.ToString();
                        }
                        Task task = _dataStore.WriteBytesAsync(text);
                        task.Wait();
                    }
                }
                else
                {
                    throw new Exception("Unable to find or add a path in options file.");
                }
            }
            catch (Exception e)
            {
                throw new Exception("Unable to set value in options file.", e);
            }
        }

        /// <summary>
        /// Walks upward from the given container. A property parent with no value is removed. For a
        /// container parent, its empty properties are removed from last to first, so each removal
        /// leaves the indexes still to be visited unchanged. The walk keeps climbing while the
        /// container reached is empty.
        /// </summary>
        private void RemoveElement(JToken toRemove)
        {
            JContainer currParent = toRemove as JContainer;
            do
            {
                var parent = currParent.Parent;

                if (parent is JProperty)
                {
                    currParent = parent as JProperty;
                    if (parent.Count == 0) currParent.Remove();
                }
                else if (parent is JContainer)
                {
                    currParent = parent as JContainer;
                    for (int i = parent.Children().ToArray().Length - 1; i >= 0; --i)
                    {
                        currParent = (JProperty)parent.Children().ToArray()[i];
                        if (currParent != null && currParent.Count == 0) currParent.Remove();
                    }
                }
                currParent = parent as JContainer;
            } while (currParent.Count == 0);
        }

        /// <summary>
        /// Disposes the store if it is disposable and sets the flag checked by a delayed reload;
        /// later calls do nothing. The DataChanged handler stays subscribed, but the reload it
        /// schedules returns without reading.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    // dispose managed state (managed objects).
                    if (_dataStore is IDisposable) (_dataStore as IDisposable).Dispose();
                }

                _disposedValue = true;
            }
        }

        
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
        }

        private readonly ILdEnvironment _ldEnvironment;

        #region IDisposable Support

        private bool _disposedValue = false; // To detect redundant calls

        #endregion
    }
}
