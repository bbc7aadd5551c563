/*
 * Keeps one JSON file in memory behind the _sync lock: EnsureLoaded reads it on first need into
 * meter entries, the hidden and selected id sets, and raw record rows that Bucket turns into
 * objects per type when that type is first asked for. The entry, id and record methods take the
 * lock, call EnsureLoaded and change only memory; the ones that change entries raise DataChange
 * after releasing it. Nothing reaches the disk until WriteDataFile, Commit, WriteProjects or
 * WriteBytesAsync, which all write through WriteText. MonitorFile attaches a FileSystemWatcher
 * through Rx subscriptions; OnFileChanged ignores the store's own writes and otherwise clears
 * _loaded, so the next access reads the file again.
 */
namespace BrireTo.SDK.LorvaDex.Utilities
{
    using BrireTo.SDK.LorvaDex.Core;
    using BrireTo.SDK.LorvaDex.Interface;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using Newtonsoft.Json.Linq;
    using Newtonsoft.Json.Serialization;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using System.Reactive;
    using System.Reactive.Concurrency;
    using System.Reactive.Linq;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// A single data file, optionally watched for writes and renames so FullPath follows the file.
    /// The file holds either the JSON list of known-meter entries, or an object whose "meters"
    /// list sits next to the "hidden" and "selected" ids and the "records" kept by type and id.
    /// </summary>
    public partial class DataStore : IDataStore, IDisposable
    {
        /// <summary>
        /// Set through IsDisposed; Dispose(bool) checks it, so a second Dispose does nothing.
        /// </summary>
        private bool _isDisposed;
        /// <summary>
        /// Created by MonitorFile and disposed by CleanUpWatcher; it is only usable while
        /// _monitoringFile is true.
        /// </summary>
        private FileSystemWatcher _watcher;
        private System.Threading.Mutex _storeMutex;
        /// <summary>
        /// Read by every file operation and replaced by the Path setter and by OnFileRenamed, so
        /// FullPath, Key and Path all follow it.
        /// </summary>
        private string _fullPath;
        /// <summary>
        /// Disposing this subscription, or the rename one below, runs the matching Remove handler
        /// method and detaches it from the watcher.
        /// </summary>
        private IDisposable _watcherSubModifications;
        private IDisposable _watcherSubRename;
        /// <summary>
        /// Guards both MonitorFile and CleanUpWatcher, so a watcher is neither attached twice nor
        /// cleaned up when none exists.
        /// </summary>
        private bool _monitoringFile;
        /// <summary>
        /// Updated after each of the store's own writes and on each change event; it takes
        /// DateTime.Now when the file no longer exists.
        /// </summary>
        private DateTime _lastWriteTime;
        /// <summary>
        /// Guards the loaded flag, the entries, the id sets, the records and the path, and is held
        /// across EnsureLoaded, which does its own file read.
        /// </summary>
        private readonly object _sync = new object();
        /// <summary>
        /// False means the next EnsureLoaded reads the file again and throws away the entries, ids
        /// and records held in memory. The Path setter, WriteBytesAsync and an outside change clear
        /// it.
        /// </summary>
        private bool _loaded;
        /// <summary>
        /// The text of the last load, or the last document built by WriteDataFile(true);
        /// WriteDataFile(false) writes it back unchanged. It is null when no file was found.
        /// </summary>
        private string _loadedText;
        /// <summary>
        /// Set by WriteText before the file is written, so OnFileChanged can recognise the watcher
        /// event caused by that write.
        /// </summary>
        private string _lastWrittenText;
        /// <summary>
        /// Keys every row must carry for ParseEntries to accept it; the empty array requires none.
        /// </summary>
        private string[] _requiredKeys = new string[0];
        /// <summary>
        /// Replaced as a whole by each ParseEntries run, so a list taken from Items before a reload
        /// is no longer the store's list afterwards.
        /// </summary>
        private List<KnownMeterEntry> _items = new List<KnownMeterEntry>();
        /// <summary>
        /// Runs in step with _badRows: the pair at a position describes the row at the same
        /// position, and AddBadRow appends to both.
        /// </summary>
        private readonly List<Tuple<int, string>> _badEntries = new List<Tuple<int, string>>();
        private readonly List<JToken> _badRows = new List<JToken>();
        /// <summary>
        /// Filled only by DetectReflectiveLoop and emptied by each ParseEntries run.
        /// </summary>
        private readonly HashSet<KnownMeterEntry> _reflectiveLoops = new HashSet<KnownMeterEntry>();
        /// <summary>
        /// Like _selected, this set is cleared in place on reload rather than replaced, so a
        /// reference taken from Hidden sees the reloaded ids.
        /// </summary>
        private readonly HashSet<int> _hidden = new HashSet<int>();
        private readonly HashSet<int> _selected = new HashSet<int>();
        /// <summary>
        /// One list per requested type, created by Bucket; it is dropped on every reload.
        /// </summary>
        private readonly Dictionary<Type, List<object>> _records = new Dictionary<Type, List<object>>();
        /// <summary>
        /// Record rows read from the file but not yet converted, keyed by type full name.
        /// BuildDocument writes them back unchanged, so types never asked for survive a save.
        /// </summary>
        private readonly Dictionary<string, JArray> _pendingRecords = new Dictionary<string, JArray>();

        /// <summary>
        /// Section names of the object form of the file; a file that is a bare list carries only
        /// meter entries.
        /// </summary>
        private const string MetersSection = "meters";
        private const string HiddenSection = "hidden";
        private const string SelectedSection = "selected";
        private const string RecordsSection = "records";
        /// <summary>
        /// The field that AsJson adds to a row with an issue; ParseEntries strips it before
        /// conversion, so a marked list reads back as entries.
        /// </summary>
        private const string IssueMark = "issue";

        /// <summary>
        /// Meter entries are written with enum names; numbers are still read.
        /// </summary>
        private static readonly JsonSerializer s_entrySerializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            Converters = { new StringEnumConverter() },
            NullValueHandling = NullValueHandling.Ignore
        });

        /// <summary>
        /// Records carry their type name where it differs from the type they are stored under, so
        /// records stored under an interface read back as what they were.
        /// </summary>
        private static readonly JsonSerializer s_recordSerializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            Converters = { new StringEnumConverter() },
            TypeNameHandling = TypeNameHandling.Auto,
            SerializationBinder = new RecordBinder(),
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        });

        /// <summary>
        /// Only records the path; nothing is read and no watcher is attached until EnsureLoaded or
        /// MonitorFile runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataStore(string fullPath)
        {
            this.IsDisposed = false;
            this._fullPath = fullPath;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Res_NotifyClose(object sender, FileEventArgs e)
        {
        }

        /// <summary>
        /// This and RemoveChangedHandler are the add and remove actions that
        /// Observable.FromEventPattern calls on subscribe and on disposal of the subscription.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddChangedHandler(FileSystemEventHandler h)
        {
            this._watcher.Changed += h;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveChangedHandler(FileSystemEventHandler h)
        {
            this._watcher.Changed -= h;
        }

        /// <summary>
        /// Called for each Changed event on the watcher's thread. The file is read before the lock
        /// is taken, so a slow read does not hold up other callers of the store.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFileChanged(FileSystemEventArgs e)
        {
            string current = null;
            try
            {
                current = File.Exists(this._fullPath) ? File.ReadAllText(this._fullPath) : null;
            }
            catch (IOException)
            {
                // Still being written by someone else: treated as a change.
            }
            // DataChange is raised only when something had been loaded, while DataChanged and
            // Changed are raised for every outside change that passes the comparison.
            bool hadEntries;
            lock (this._sync)
            {
                this._lastWriteTime = File.Exists(this._fullPath) ? File.GetLastWriteTime(this._fullPath) : DateTime.Now;
                // The store's own writes come back through the watcher and are not news.
                if (current != null && string.Equals(current, this._lastWrittenText, StringComparison.Ordinal))
                {
                    return;
                }
                // The file wins over what is held: loaded content is dropped, so the next read
                // of the entries sees the new file.
                hadEntries = this._loaded;
                this._loaded = false;
            }
            // Events are raised after the lock is released, so a handler can call back into the
            // store, for example Items, without waiting on a lock held by this thread.
            this.DataChanged?.Invoke(this, EventArgs.Empty);
            this.Changed?.Invoke(this);
            if (hadEntries)
            {
                this.DataChange?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Add and remove actions for the Renamed event, used the same way as the Changed pair.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddRenamedHandler(RenamedEventHandler h)
        {
            this._watcher.Renamed += h;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveRenamedHandler(RenamedEventHandler h)
        {
            this._watcher.Renamed -= h;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFileRenamed(RenamedEventArgs e)
        {
            // Keeps the store pointing at the file's new name after a rename.
            this._fullPath = e.FullPath;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Delete()
        {
            // A null or empty path means there is nothing to delete.
            if (!string.IsNullOrEmpty(this._fullPath))
            {
                // The watcher is stopped first, so deleting the file does not raise events back
                // into this instance.
                if (this._monitoringFile)
                {
                    this.CleanUpWatcher();
                }
                // Held entries stay in memory with _loaded unchanged, so a later Commit writes
                // them to the file again.
                File.Delete(this._fullPath);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MonitorFile()
        {
            // Calling this again is a no-op, so only one watcher is ever attached.
            if (!this._monitoringFile)
            {
                this._watcher = new FileSystemWatcher();
                // Splits the path at the last separator into a directory and a name. With no
                // separator, separatorIndex is -1 and Substring throws.
                int separatorIndex = this._fullPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                // For dir\Store.json on Windows, Path becomes dir and Filter becomes Store.json.
                this._watcher.Path = this._fullPath.Substring(0, separatorIndex);
                this._watcher.Filter = this._fullPath.Substring(separatorIndex + 1);
                // Catches content writes, file creation and renames of the watched file.
                this._watcher.NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.CreationTime | NotifyFilters.FileName;
                this._watcher.EnableRaisingEvents = true;
                // Wrapping the events in observables means disposing the subscription removes the
                // handler.
                IObservable<EventPattern<FileSystemEventArgs>> source = Observable.FromEventPattern<FileSystemEventHandler, FileSystemEventArgs>(new Action<FileSystemEventHandler>(this.AddChangedHandler), new Action<FileSystemEventHandler>(this.RemoveChangedHandler));
                Func<EventPattern<FileSystemEventArgs>, FileSystemEventArgs> selector = change => change.EventArgs;
                this._watcherSubModifications = source.Select<EventPattern<FileSystemEventArgs>, FileSystemEventArgs>(selector).Subscribe<FileSystemEventArgs>(new Action<FileSystemEventArgs>(this.OnFileChanged));
                IObservable<EventPattern<RenamedEventArgs>> renameSource = Observable.FromEventPattern<RenamedEventHandler, RenamedEventArgs>(new Action<RenamedEventHandler>(this.AddRenamedHandler), new Action<RenamedEventHandler>(this.RemoveRenamedHandler));
                Func<EventPattern<RenamedEventArgs>, RenamedEventArgs> renameSelector = renamed => renamed.EventArgs;
                this._watcherSubRename = renameSource.Select<EventPattern<RenamedEventArgs>, RenamedEventArgs>(renameSelector).Subscribe<RenamedEventArgs>(new Action<RenamedEventArgs>(this.OnFileRenamed));
                // Set only after both subscriptions exist, so cleanup finds them in place.
                this._monitoringFile = true;
            }
        }

        /// <summary>
        /// Expects a watcher to exist; both callers check _monitoringFile first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CleanUpWatcher()
        {
            // Subscriptions are disposed before the watcher so no handler runs on a disposed
            // watcher.
            if (this._watcherSubModifications != null)
            {
                this._watcherSubModifications.Dispose();
            }
            if (this._watcherSubRename != null)
            {
                this._watcherSubRename.Dispose();
            }
            this._watcher.EnableRaisingEvents = false;
            this._watcher.Dispose();
            this._monitoringFile = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
            if (!this._isDisposed)
            {
                // The watcher is managed state, so it is only released on an explicit Dispose.
                if (disposing && this._monitoringFile)
                {
                    this.CleanUpWatcher();
                }
                this.IsDisposed = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// The property has no getter; Dispose(bool) reads the field directly.
        /// </summary>
        public virtual bool IsDisposed { [MethodImpl(MethodImplOptions.NoInlining)] set => 
            this._isDisposed = value; }

        public string FullPath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this._fullPath;
        }

        /// <summary>
        /// Raised only by OnFileChanged, after DataChanged.
        /// </summary>
        public event Func<IDataStore, Task> Changed;

        public DateTime LastWriteTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this._lastWriteTime;
        }

        /// <summary>
        /// Raised only for outside changes to the file seen by the watcher.
        /// </summary>
        public event EventHandler DataChanged;

        /// <summary>
        /// Raised after in-memory entry changes and after an outside change when something had been
        /// loaded; record changes do not raise it.
        /// </summary>
        public event EventHandler DataChange;

        #region File store

        /// <summary>
        /// Key, Path and FullPath all return the same field, so a rename seen by the watcher
        /// changes all three.
        /// </summary>
        public string Key
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this._fullPath;
        }

        public string Path
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this._fullPath;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The comparison is ordinal, so a path differing only in letter case counts as new
                // and reloads.
                if (string.Equals(this._fullPath, value, StringComparison.Ordinal))
                {
                    return;
                }
                // The watcher follows the store to its new file.
                bool monitoring = this._monitoringFile;
                if (monitoring)
                {
                    this.CleanUpWatcher();
                }
                lock (this._sync)
                {
                    this._fullPath = value;
                    // Entries held for the old file are not carried over; the next access loads
                    // the new file, or nothing when it does not exist.
                    this._loaded = false;
                }
                if (monitoring)
                {
                    this.MonitorFile();
                }
            }
        }

        public string DevicePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (string.IsNullOrEmpty(this._fullPath))
                {
                    return null;
                }
                // A store on a folder resolves against the folder itself, a store on a file
                // against the file's folder.
                return Directory.Exists(this._fullPath) ? this._fullPath : System.IO.Path.GetDirectoryName(this._fullPath);
            }
        }

        /// <summary>
        /// The path is captured before Task.Run, so a later rename or Path change does not redirect
        /// a read already started. The result is null when the file does not exist.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Task<byte[]> ReadBytesAsync()
        {
            string path = this._fullPath;
            return Task.Run(() => File.Exists(path) ? File.ReadAllBytes(path) : null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Task WriteBytesAsync(string text)
        {
            return Task.Run(() =>
            {
                // Null is written as an empty file, which later loads as no entries, ids or
                // records.
                this.WriteText(text ?? string.Empty);
                // The whole content was replaced, so entries, ids and records are read again.
                lock (this._sync)
                {
                    this._loaded = false;
                }
            });
        }

        /// <summary>
        /// A relative path is resolved against DevicePath, as in OpenCompleteFile.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool FileExists(string relativePath)
        {
            return File.Exists(this.ResolvePath(relativePath));
        }

        /// <summary>
        /// The caller owns and disposes the stream; FileShare.Read lets others read the file while
        /// it is open but not write it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Stream OpenCompleteFile(string relativePath)
        {
            return new FileStream(this.ResolvePath(relativePath), FileMode.Open, FileAccess.Read, FileShare.Read);
        }

        /// <summary>
        /// The path is not resolved against DevicePath. When it is empty or names no file, the
        /// result is the argument itself rather than file content.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Task<string> ReadAllTextAsync(string path)
        {
            return Task.Run(() => !string.IsNullOrEmpty(path) && File.Exists(path) ? File.ReadAllText(path) : path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Commit()
        {
            this.WriteDataFile(true);
        }

        /// <summary>
        /// The text is taken under the lock and written outside it, so file I/O does not block
        /// other callers; true rebuilds from memory, false writes back what was loaded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteDataFile(bool writeChanges = true)
        {
            string text;
            lock (this._sync)
            {
                if (writeChanges)
                {
                    this.EnsureLoaded();
                    text = this.BuildDocument();
                    this._loadedText = text;
                }
                else
                {
                    // Only what was read (or last written) goes back out; a store that never had
                    // a file has nothing to write.
                    this.EnsureLoaded();
                    text = this._loadedText;
                }
            }
            // Only the false branch can give null, when no file was loaded and nothing was built.
            if (text != null)
            {
                this.WriteText(text);
            }
        }

        /// <summary>
        /// A rooted path is returned unchanged; otherwise it is combined with DevicePath.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ResolvePath(string relativePath)
        {
            if (System.IO.Path.IsPathRooted(relativePath))
            {
                return relativePath;
            }
            // With no path, Combine gets an empty folder and returns relativePath alone, which the
            // file calls resolve against the process's current directory.
            return System.IO.Path.Combine(this.DevicePath ?? string.Empty, relativePath);
        }

        /// <summary>
        /// Writes the whole file at the current path; callers need not hold the lock, which is
        /// taken only to read the path and note the text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteText(string text)
        {
            string path;
            lock (this._sync)
            {
                path = this._fullPath;
                // Noted before writing, since the watcher event from this write can arrive before
                // File.WriteAllText returns.
                this._lastWrittenText = text;
            }
            string dir = System.IO.Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            // UTF8Encoding(false) writes no byte-order mark.
            File.WriteAllText(path, text, new UTF8Encoding(false));
            this._lastWriteTime = File.GetLastWriteTime(path);
        }

        #endregion

        #region Meter database

        /// <summary>
        /// Used as the prefix of every issue traced by ReportIssue.
        /// </summary>
        public string TextSourceDefinition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this._fullPath ?? string.Empty;
        }

        public string AsyncDataSource
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                lock (this._sync)
                {
                    // The file is read first, so its hidden ids and records stay; only the
                    // entries are replaced by the text.
                    this.EnsureLoaded();
                    // The parsed entries stay in memory only, until WriteDataFile(true) or Commit;
                    // _loadedText still holds the file's text.
                    this.ParseEntries(value);
                }
                this.DataChange?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns the live list; changes made through it raise no DataChange and are not made
        /// under the lock.
        /// </summary>
        public List<KnownMeterEntry> Items
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                lock (this._sync)
                {
                    this.EnsureLoaded();
                    return this._items;
                }
            }
        }

        /// <summary>
        /// A copy, so later parses do not change a list already handed out.
        /// </summary>
        public IEnumerable<Tuple<int, string>> BadEntries
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                lock (this._sync)
                {
                    this.EnsureLoaded();
                    return this._badEntries.ToList();
                }
            }
        }

        /// <summary>
        /// Returns the live set; ids added here are kept in memory and are written by the next
        /// WriteDataFile(true).
        /// </summary>
        public ISet<int> Hidden
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                lock (this._sync)
                {
                    this.EnsureLoaded();
                    return this._hidden;
                }
            }
        }

        public ISet<int> Selected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                lock (this._sync)
                {
                    this.EnsureLoaded();
                    return this._selected;
                }
            }
        }

        /// <summary>
        /// Derive(@"C:\x\list.json") gives a store on that file; Derive("[{...}]") gives a store on
        /// this store's file whose entries are parsed from the text. The new store is not watched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IDataStore Derive(string source)
        {
            // A path names the file the new store reads; anything else is meter list text, read
            // by a store on this store's file.
            bool isPath = !string.IsNullOrWhiteSpace(source) && System.IO.Path.IsPathRooted(source.Trim());
            DataStore derived = new DataStore(isPath ? source.Trim() : this._fullPath);
            // A copy, so later ensureParsingContainsAllKeys calls on either store do not reach the
            // other.
            derived._requiredKeys = (string[])this._requiredKeys.Clone();
            if (!isPath && !string.IsNullOrWhiteSpace(source))
            {
                derived.AsyncDataSource = source;
            }
            return derived;
        }

        /// <summary>
        /// The keys apply to the parses that follow; entries already held are kept.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ensureParsingContainsAllKeys(string[] keys)
        {
            lock (this._sync)
            {
                // Null gives no required keys, and null or empty names are dropped. With keys
                // ["a", "b"], a row holding only "a" becomes a bad entry on the next parse.
                this._requiredKeys = keys == null ? new string[0] : keys.Where(k => !string.IsNullOrEmpty(k)).ToArray();
            }
        }

        /// <summary>
        /// The entry is appended as given, with no id assigned and no check for a duplicate serial
        /// number.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(KnownMeterEntry entry)
        {
            if (entry == null)
            {
                throw new ArgumentNullException(nameof(entry));
            }
            lock (this._sync)
            {
                this.EnsureLoaded();
                this._items.Add(entry);
            }
            this.DataChange?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Adds an entry for the meter at <paramref name="ipAddress"/>:<paramref name="port"/>.
        /// When another meter already holds that address and port, up to
        /// <paramref name="retries"/> following ports are tried. A meter already listed at the
        /// address is left as it is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddRemoteDeviceEntry(string serialNumber, string ipAddress, int port, int retries)
        {
            if (string.IsNullOrWhiteSpace(serialNumber))
            {
                throw new ArgumentException("A serial number is required.", nameof(serialNumber));
            }
            KnownMeterEntry added = null;
            lock (this._sync)
            {
                this.EnsureLoaded();
                // A negative retries count still gives one attempt. With port 5000 and retries 2,
                // ports 5000, 5001 and 5002 are tried in that order.
                for (int attempt = 0; attempt <= Math.Max(0, retries); attempt++)
                {
                    int candidate = port + attempt;
                    // The loop stops at the first port outside 1 to 65535, so the cast to ushort
                    // below never wraps.
                    if (candidate <= 0 || candidate > ushort.MaxValue)
                    {
                        break;
                    }
                    // Addresses are compared ignoring case, so host names that differ only in case
                    // hold the same port.
                    KnownMeterEntry holder = this._items.FirstOrDefault(e => string.Equals(e.IpAddress, ipAddress, StringComparison.OrdinalIgnoreCase) && e.Port == candidate);
                    if (holder != null && SameSerial(holder.SerialNumber, serialNumber))
                    {
                        return;
                    }
                    if (holder == null)
                    {
                        // The id is one above the highest held. NeedsHostIpResolution is true when
                        // the address is not a literal IP, including a null address, which is
                        // parsed as empty.
                        added = new KnownMeterEntry
                        {
                            Id = this.NextId(),
                            SerialNumber = serialNumber.Trim(),
                            IpAddress = ipAddress,
                            Port = (ushort)candidate,
                            NeedsHostIpResolution = !IPAddress.TryParse(ipAddress ?? string.Empty, out _)
                        };
                        added.UpdateParent();
                        this._items.Add(added);
                        break;
                    }
                }
            }
            if (added != null)
            {
                this.DataChange?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                // Also traced when the first port is already out of range, since then no attempt
                // is made.
                Trace.TraceWarning("No free port for meter {0} at {1} from {2} after {3} retries.", serialNumber, ipAddress, port, retries);
            }
        }

        /// <summary>
        /// The first entry of each serial number stays; every later one is marked redundant, or
        /// removed with <paramref name="useRemovalOnIssue"/>. Entries with no serial number are
        /// not compared.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Redundancy(bool useRemovalOnIssue)
        {
            bool changed = false;
            lock (this._sync)
            {
                this.EnsureLoaded();
                // Serials are trimmed and compared ignoring case, so "A", " a " and "A" keep the
                // first entry and mark the other two.
                HashSet<string> seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                List<KnownMeterEntry> redundant = new List<KnownMeterEntry>();
                foreach (KnownMeterEntry entry in this._items)
                {
                    bool isRedundant = !string.IsNullOrWhiteSpace(entry.SerialNumber) && !seen.Add(entry.SerialNumber.Trim());
                    // Entries that are no longer duplicates are set back to false, so a second
                    // call reflects the current list.
                    if (entry.IsRedundant != isRedundant)
                    {
                        entry.IsRedundant = isRedundant;
                        changed = true;
                    }
                    if (isRedundant)
                    {
                        redundant.Add(entry);
                    }
                }
                if (useRemovalOnIssue && redundant.Count > 0)
                {
                    // Removal goes by the list's equality test, and removed entries also leave the
                    // loop set.
                    this._items.RemoveAll(e => redundant.Contains(e));
                    this._reflectiveLoops.ExceptWith(redundant);
                    changed = true;
                }
            }
            if (changed)
            {
                this.DataChange?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// An entry leads to its parent entry (ParentId), or, with no parent, to the meter whose
        /// serial number starts its relay host name. Entries from which that chain comes back to
        /// themselves are marked; AsJson reports them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DetectReflectiveLoop()
        {
            lock (this._sync)
            {
                this.EnsureLoaded();
                this._reflectiveLoops.Clear();
                // Each entry is walked separately with its own visited set. With A whose parent is
                // B and B whose parent is A, both are marked; C whose parent is A walks C, A, B,
                // A, meets A twice and stays unmarked.
                foreach (KnownMeterEntry start in this._items)
                {
                    HashSet<KnownMeterEntry> visited = new HashSet<KnownMeterEntry>();
                    KnownMeterEntry current = this.NextHop(start);
                    while (current != null)
                    {
                        // Marks hold until the next DetectReflectiveLoop or the next parse, which
                        // empties the set.
                        if (ReferenceEquals(current, start))
                        {
                            this._reflectiveLoops.Add(start);
                            break;
                        }
                        // A loop that does not pass through start is found from its own members.
                        if (!visited.Add(current))
                        {
                            break;
                        }
                        current = this.NextHop(current);
                    }
                }
            }
        }

        /// <summary>
        /// The entries as a JSON list. <paramref name="includeBadRows"/> appends the rows that did
        /// not parse; <paramref name="needBadEntryMark"/> adds an "issue" field to bad rows and to
        /// redundant or looping entries; <paramref name="noRelaysResident"/> writes a relayed meter
        /// with its resolved address; <paramref name="logIssue"/> traces each issue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string AsJson(bool includeBadRows = true, bool needBadEntryMark = true, bool noRelaysResident = false, bool logIssue = false)
        {
            lock (this._sync)
            {
                this.EnsureLoaded();
                return this.EntriesToJson(includeBadRows, needBadEntryMark, noRelaysResident, logIssue).ToString(Formatting.Indented);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public KnownMeterEntry SearchMeterIndex(string serialNumber)
        {
            if (string.IsNullOrWhiteSpace(serialNumber))
            {
                return null;
            }
            lock (this._sync)
            {
                this.EnsureLoaded();
                // The first match in list order wins; a blank serial returns null.
                return this._items.FirstOrDefault(e => SameSerial(e.SerialNumber, serialNumber));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteDownloadEntry(KnownMeterEntry entry)
        {
            if (entry == null)
            {
                throw new ArgumentNullException(nameof(entry));
            }
            lock (this._sync)
            {
                this.EnsureLoaded();
                // An entry with a blank serial never matches, since SameSerial rejects blanks, so
                // it is always appended.
                this.StorePolicy(entry, this._items.FirstOrDefault(e => SameSerial(e.SerialNumber, entry.SerialNumber)));
            }
            this.DataChange?.Invoke(this, EventArgs.Empty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteAutoDownload(KnownMeterEntry entry)
        {
            if (entry == null)
            {
                throw new ArgumentNullException(nameof(entry));
            }
            lock (this._sync)
            {
                this.EnsureLoaded();
                // A non-zero id is tried first and the serial only when the id finds nothing; with
                // id 0 the serial alone decides.
                KnownMeterEntry stored = (entry.Id != 0 ? this._items.FirstOrDefault(e => e.Id == entry.Id) : null)
                    ?? this._items.FirstOrDefault(e => SameSerial(e.SerialNumber, entry.SerialNumber));
                this.StorePolicy(entry, stored);
            }
            this.DataChange?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Renames every entry with <paramref name="id"/>; an id the store does not hold is
        /// ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteNickname(int id, string nickname)
        {
            bool changed = false;
            lock (this._sync)
            {
                this.EnsureLoaded();
                foreach (KnownMeterEntry entry in this._items.Where(e => e.Id == id))
                {
                    entry.Nickname = nickname;
                    changed = true;
                }
            }
            if (changed)
            {
                this.DataChange?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A new entry is appended as given. For a held one, only AutoDownload and AutoDelete are
        /// copied, and nothing is copied when it is the same object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StorePolicy(KnownMeterEntry entry, KnownMeterEntry stored)
        {
            if (stored == null)
            {
                this._items.Add(entry);
            }
            else if (!ReferenceEquals(stored, entry))
            {
                stored.AutoDownload = entry.AutoDownload;
                stored.AutoDelete = entry.AutoDelete;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private KnownMeterEntry NextHop(KnownMeterEntry entry)
        {
            if (entry.ParentId != 0)
            {
                return this._items.FirstOrDefault(e => e.Id == entry.ParentId);
            }
            // With no parent, the relay serial comes from the IP address first and the TCP host
            // name second; a ParentId naming no entry gives null.
            string relaySerial = RelaySerial(entry.IpAddress) ?? RelaySerial(entry.TcpHostName);
            return relaySerial == null ? null : this._items.FirstOrDefault(e => SameSerial(e.SerialNumber, relaySerial));
        }

        /// <summary>
        /// The first label of a relay host name, or null when <paramref name="host"/> is not one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string RelaySerial(string host)
        {
            if (string.IsNullOrEmpty(host) || !host.EndsWith(KnownMeterEntry.RelayHostSuffix, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            // For "SN1.zone" followed by RelayHostSuffix, the label is "SN1.zone" and the part
            // kept is "SN1". A host equal to the suffix gives an empty label and null.
            string label = host.Substring(0, host.Length - KnownMeterEntry.RelayHostSuffix.Length);
            int dot = label.IndexOf('.');
            label = dot >= 0 ? label.Substring(0, dot) : label;
            return label.Length == 0 ? null : label;
        }

        /// <summary>
        /// Blank values never match, not even each other.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool SameSerial(string a, string b)
        {
            return !string.IsNullOrWhiteSpace(a) && !string.IsNullOrWhiteSpace(b)
                && string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int NextId()
        {
            // Ids 3 and 7 give 8; an empty list, or one whose highest id is below 1, gives 1.
            return this._items.Count == 0 ? 1 : Math.Max(1, this._items.Max(e => e.Id) + 1);
        }

        #endregion

        #region Records

        /// <summary>
        /// Stored under T, not the runtime type: Add&lt;IFoo&gt;(x) lands in the IFoo bucket and
        /// Read&lt;Foo&gt; does not see it. A record with the same id is replaced in place.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add<T>(T record) where T : class
        {
            if (record == null)
            {
                throw new ArgumentNullException(nameof(record));
            }
            lock (this._sync)
            {
                // Bucket runs EnsureLoaded, so the first record call on a store reads the file.
                List<object> bucket = this.Bucket(typeof(T));
                int id = RecordId(record);
                int index = bucket.FindIndex(r => RecordId(r) == id);
                if (index >= 0)
                {
                    bucket[index] = record;
                }
                else
                {
                    bucket.Add(record);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<T> Read<T>() where T : class
        {
            lock (this._sync)
            {
                // A copy, so callers can enumerate it without holding the lock.
                return this.Bucket(typeof(T)).Cast<T>().ToList();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Remove<T>(int id) where T : class
        {
            lock (this._sync)
            {
                // Every record with the id is removed; an id held by none changes nothing.
                this.Bucket(typeof(T)).RemoveAll(r => RecordId(r) == id);
            }
        }

        /// <summary>
        /// A missing record is created for <paramref name="update"/> when <typeparamref name="T"/>
        /// is a class with a parameterless constructor; otherwise there is nothing to update.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddOrUpdate<T>(int id, Func<int, T, T> update) where T : class
        {
            if (update == null)
            {
                throw new ArgumentNullException(nameof(update));
            }
            lock (this._sync)
            {
                List<object> bucket = this.Bucket(typeof(T));
                int index = bucket.FindIndex(r => RecordId(r) == id);
                // When no record has the id, a new T is created; if T cannot be created, update is
                // never called.
                T existing = index >= 0 ? (T)bucket[index] : CreateRecord<T>();
                if (existing == null)
                {
                    return;
                }
                // The id of the result is not compared with id; it is stored at the found position
                // or appended as returned.
                T result = update(id, existing);
                // A null result removes the found record; for a newly created one, nothing is
                // stored.
                if (result == null)
                {
                    if (index >= 0)
                    {
                        bucket.RemoveAt(index);
                    }
                }
                else if (index >= 0)
                {
                    bucket[index] = result;
                }
                else
                {
                    bucket.Add(result);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update(Func<ProjectEntry, bool> predicate, Action<ProjectEntry> update)
        {
            if (predicate == null || update == null)
            {
                throw new ArgumentNullException(predicate == null ? nameof(predicate) : nameof(update));
            }
            lock (this._sync)
            {
                // The matches are copied to a list first, so the list is not enumerated while
                // update runs.
                foreach (ProjectEntry project in this.Bucket(typeof(ProjectEntry)).Cast<ProjectEntry>().Where(predicate).ToList())
                {
                    update(project);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteProjects(IEnumerable<ProjectEntry> projects)
        {
            lock (this._sync)
            {
                List<object> bucket = this.Bucket(typeof(ProjectEntry));
                bucket.Clear();
                if (projects != null)
                {
                    // Replaces every project and drops nulls.
                    bucket.AddRange(projects.Where(p => p != null));
                }
            }
            // Writes the file at once; the write takes the lock again, so a change made by another
            // thread in between is included.
            this.WriteDataFile(true);
        }

        /// <summary>
        /// The records stored under <paramref name="type"/>; records read from the file are
        /// turned into objects the first time their type is asked for.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<object> Bucket(Type type)
        {
            this.EnsureLoaded();
            if (!this._records.TryGetValue(type, out List<object> bucket))
            {
                bucket = new List<object>();
                if (this._pendingRecords.TryGetValue(type.FullName, out JArray rows))
                {
                    // Rows that convert to null are dropped. If a conversion throws, the pending
                    // rows stay and no bucket is stored, so the next call tries again.
                    bucket.AddRange(rows.Select(row => row.ToObject(type, s_recordSerializer)).Where(r => r != null));
                    // Removed once converted, since the bucket now holds these records and
                    // BuildDocument writes them from there.
                    this._pendingRecords.Remove(type.FullName);
                }
                this._records[type] = bucket;
            }
            return bucket;
        }

        /// <summary>
        /// IHasId wins; otherwise a public readable int Id property is read by reflection, and any
        /// other type throws before the store is changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int RecordId(object record)
        {
            if (record is IHasId hasId)
            {
                return hasId.Id;
            }
            PropertyInfo property = record.GetType().GetProperty("Id", BindingFlags.Public | BindingFlags.Instance);
            if (property == null || property.PropertyType != typeof(int) || !property.CanRead)
            {
                throw new ArgumentException($"{record.GetType().Name} has no integer Id.", nameof(record));
            }
            return (int)property.GetValue(record);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static T CreateRecord<T>() where T : class
        {
            Type type = typeof(T);
            // GetConstructor with EmptyTypes finds only a public parameterless constructor.
            if (type.IsAbstract || type.IsInterface || type.GetConstructor(Type.EmptyTypes) == null)
            {
                return null;
            }
            return (T)Activator.CreateInstance(type);
        }

        #endregion

        #region Loading and saving

        /// <summary>
        /// Reads the file the first time the entries, ids or records are needed. Callers hold
        /// the lock.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnsureLoaded()
        {
            if (this._loaded)
            {
                return;
            }
            this._loaded = true;
            // With no path or no file, the text is null and the store starts with no entries, ids
            // or records.
            string text = !string.IsNullOrEmpty(this._fullPath) && File.Exists(this._fullPath) ? File.ReadAllText(this._fullPath) : null;
            this._loadedText = text;
            this._hidden.Clear();
            this._selected.Clear();
            // Record objects held in memory are dropped, so record changes not yet written are
            // lost on reload.
            this._records.Clear();
            this._pendingRecords.Clear();
            JObject document = null;
            try
            {
                // A file that is a bare list is not a JObject, so it yields no ids or records,
                // only entries.
                document = string.IsNullOrWhiteSpace(text) ? null : JToken.Parse(text) as JObject;
            }
            catch (JsonException)
            {
                // ParseEntries reports the unreadable text as a bad entry.
            }
            if (document != null)
            {
                // Missing or non-list sections leave the sets empty.
                ReadIds(document[HiddenSection], this._hidden);
                ReadIds(document[SelectedSection], this._selected);
                if (document[RecordsSection] is JObject records)
                {
                    foreach (JProperty property in records.Properties())
                    {
                        if (property.Value is JArray rows)
                        {
                            this._pendingRecords[property.Name] = rows;
                        }
                    }
                }
            }
            // The text is parsed a second time here, for the entries.
            this.ParseEntries(text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReadIds(JToken token, HashSet<int> ids)
        {
            if (token is JArray array)
            {
                foreach (JToken id in array)
                {
                    // Only integer tokens count: [1, "2", 3.5] gives {1}.
                    if (id.Type == JTokenType.Integer)
                    {
                        ids.Add(id.Value<int>());
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the entries with the rows of <paramref name="text"/>: a JSON list, or an
        /// object with a "meters" list. A row that is not an object, lacks a required key or does
        /// not convert goes to the bad entries with its index; an empty object is a placeholder
        /// and is skipped. Callers hold the lock.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ParseEntries(string text)
        {
            List<KnownMeterEntry> items = new List<KnownMeterEntry>();
            this._badEntries.Clear();
            this._badRows.Clear();
            this._reflectiveLoops.Clear();
            JArray rows = null;
            if (!string.IsNullOrWhiteSpace(text))
            {
                try
                {
                    JToken root = JToken.Parse(text);
                    // A list root is the entry list itself; an object root gives its "meters"
                    // list.
                    rows = root as JArray ?? (root as JObject)?[MetersSection] as JArray;
                    // An object with no "meters" list gives no entries and no bad row; a scalar
                    // root is one bad row at index 0.
                    if (rows == null && !(root is JObject))
                    {
                        this.AddBadRow(0, "The meter list is not a JSON list.", root);
                    }
                }
                catch (JsonException ex)
                {
                    // The whole unreadable text is kept as a string row, so BuildDocument writes
                    // it back as a string inside the list.
                    this.AddBadRow(0, "The meter list is not valid JSON: " + ex.Message, new JValue(text));
                }
            }
            if (rows != null)
            {
                for (int i = 0; i < rows.Count; i++)
                {
                    JObject row = rows[i] as JObject;
                    if (row == null)
                    {
                        this.AddBadRow(i, "The row is not an object.", rows[i]);
                        continue;
                    }
                    // An empty object is neither kept nor reported, so the next write drops it.
                    if (!row.HasValues)
                    {
                        continue;
                    }
                    // A key present with a JSON null value counts as present.
                    string missing = this._requiredKeys.FirstOrDefault(key => row[key] == null);
                    if (missing != null)
                    {
                        this.AddBadRow(i, $"The row has no \"{missing}\".", row);
                        continue;
                    }
                    try
                    {
                        JObject clean = (JObject)row.DeepClone();
                        // The clone keeps the original row, with any "issue" field, for the bad
                        // rows if conversion fails.
                        clean.Remove(IssueMark);
                        KnownMeterEntry entry = clean.ToObject<KnownMeterEntry>(s_entrySerializer);
                        entry.UpdateParent();
                        items.Add(entry);
                    }
                    catch (Exception ex) when (ex is JsonException || ex is ArgumentException || ex is FormatException || ex is OverflowException)
                    {
                        this.AddBadRow(i, ex.Message, row);
                    }
                }
            }
            this._items = items;
        }

        /// <summary>
        /// Both lists are appended together so an index into one is valid in the other.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddBadRow(int index, string reason, JToken row)
        {
            this._badEntries.Add(Tuple.Create(index, reason));
            this._badRows.Add(row);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private JArray EntriesToJson(bool includeBadRows, bool needBadEntryMark, bool noRelaysResident, bool logIssue)
        {
            JArray array = new JArray();
            foreach (KnownMeterEntry entry in this._items)
            {
                // Nulls are left out and enums written as names, as set in s_entrySerializer.
                JObject row = JObject.FromObject(entry, s_entrySerializer);
                if (noRelaysResident && RelaySerial(entry.IpAddress) != null && !string.IsNullOrEmpty(entry.ResolvedAddress))
                {
                    // Only relayed meters with a resolved address change, and only in this output;
                    // the entry itself keeps its address.
                    row["ip"] = entry.ResolvedAddress;
                }
                // A looping entry reports the loop even when it is also redundant, so each entry
                // carries at most one issue.
                string issue = this._reflectiveLoops.Contains(entry) ? "The relay chain leads back to this meter."
                    : entry.IsRedundant ? "Another entry has the same serial number." : null;
                if (issue != null)
                {
                    this.ReportIssue(row, $"Meter {entry.SerialNumber}: {issue}", needBadEntryMark, logIssue);
                }
                array.Add(row);
            }
            if (includeBadRows)
            {
                for (int i = 0; i < this._badRows.Count; i++)
                {
                    JToken row = this._badRows[i].DeepClone();
                    // The message reads like "Row 3: The row is not an object.". Non-object rows
                    // cannot take a mark but are still traced when log is set.
                    this.ReportIssue(row as JObject, $"Row {this._badEntries[i].Item1}: {this._badEntries[i].Item2}", needBadEntryMark, logIssue);
                    array.Add(row);
                }
            }
            return array;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReportIssue(JObject row, string issue, bool mark, bool log)
        {
            if (mark && row != null)
            {
                // Overwrites any "issue" the row already had.
                row[IssueMark] = issue;
            }
            if (log)
            {
                Trace.TraceWarning("{0}: {1}", this.TextSourceDefinition, issue);
            }
        }

        /// <summary>
        /// The file's content: the entry list alone, or an object with the ids and records when
        /// the store holds any. Bad rows are kept so nothing read is lost. Callers hold the lock.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string BuildDocument()
        {
            // The file gets no issue marks and no resolved addresses, but keeps the bad rows, so a
            // later load reports them again.
            JArray meters = this.EntriesToJson(true, false, false, false);
            JObject records = new JObject();
            // A type is either pending or converted, never both, because Bucket removes pending
            // rows once it converts them.
            foreach (KeyValuePair<string, JArray> pending in this._pendingRecords)
            {
                records[pending.Key] = pending.Value;
            }
            foreach (KeyValuePair<Type, List<object>> bucket in this._records)
            {
                if (bucket.Value.Count == 0)
                {
                    continue;
                }
                JArray rows = new JArray();
                foreach (object record in bucket.Value)
                {
                    using (JTokenWriter writer = new JTokenWriter())
                    {
                        // Serializing against the bucket type lets TypeNameHandling.Auto add a
                        // type name only when the record's runtime type differs.
                        s_recordSerializer.Serialize(writer, record, bucket.Key);
                        rows.Add(writer.Token);
                    }
                }
                records[bucket.Key.FullName] = rows;
            }
            // With no ids and no records, the file is just the meter list, the same form a bare
            // list file is read in.
            if (this._hidden.Count == 0 && this._selected.Count == 0 && !records.HasValues)
            {
                return meters.ToString(Formatting.Indented);
            }
            // Ids are sorted so the same sets always produce the same text.
            JObject document = new JObject
            {
                [MetersSection] = meters,
                [HiddenSection] = new JArray(this._hidden.OrderBy(id => id)),
                [SelectedSection] = new JArray(this._selected.OrderBy(id => id)),
                [RecordsSection] = records
            };
            return document.ToString(Formatting.Indented);
        }

        /// <summary>
        /// Type names in the file may only name this application's types and the runtime's own.
        /// </summary>
        private sealed class RecordBinder : DefaultSerializationBinder
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override Type BindToType(string assemblyName, string typeName)
            {
                // A null assembly name passes to the default binder. Any other name not starting
                // with "BrireTo." or "System." and not equal to "mscorlib" throws, and that
                // exception ends the conversion in Bucket.
                if (assemblyName != null && !assemblyName.StartsWith("BrireTo.", StringComparison.Ordinal)
                    && !assemblyName.StartsWith("System.", StringComparison.Ordinal) && assemblyName != "mscorlib")
                {
                    throw new JsonSerializationException($"Type {typeName} from {assemblyName} is not allowed in a data store.");
                }
                return base.BindToType(assemblyName, typeName);
            }
        }

        #endregion
    }
}
