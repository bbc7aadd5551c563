using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// A stored data source. As a file store it is one file (or a folder of files) read and
    /// written as a whole; as a meter database it holds the known-meter entries parsed from it.
    /// </summary>
    public interface IDataStore
    {
        #region File store

        /// <summary>
        /// Full path of the backing file.
        /// </summary>
        string FullPath { get; }

        /// <summary>
        /// Identifying key of the store; a clone's key carries a "_Clone" suffix.
        /// </summary>
        string Key => FullPath;

        /// <summary>
        /// Location the store reads and writes; setting it moves the store.
        /// </summary>
        string Path { get; set; }

        DateTime LastWriteTime { get; }

        /// <summary>
        /// Raised when the backing file changes outside this store.
        /// </summary>
        event EventHandler DataChanged;

        event Func<IDataStore, Task> Changed;

        void MonitorFile();

        void Delete();

        /// <summary>
        /// The whole content, or null when the file does not exist.
        /// </summary>
        Task<byte[]> ReadBytesAsync() =>
            Task.Run(() => File.Exists(FullPath) ? File.ReadAllBytes(FullPath) : null);

        /// <summary>
        /// Replaces the whole content with <paramref name="text"/> (UTF-8).
        /// </summary>
        Task WriteBytesAsync(string text) =>
            Task.Run(() => File.WriteAllBytes(FullPath, Encoding.UTF8.GetBytes(text ?? string.Empty)));

        /// <summary>
        /// Whether <paramref name="relativePath"/> exists next to the backing file.
        /// </summary>
        bool FileExists(string relativePath) => File.Exists(ResolvePath(relativePath));

        /// <summary>
        /// Opens <paramref name="relativePath"/> (next to the backing file) for reading.
        /// </summary>
        Stream OpenCompleteFile(string relativePath) =>
            new FileStream(ResolvePath(relativePath), FileMode.Open, FileAccess.Read, FileShare.Read);

        /// <summary>
        /// Reads the text at <paramref name="path"/>: a file path, or the text itself when no
        /// such file exists.
        /// </summary>
        Task<string> ReadAllTextAsync(string path) =>
            Task.Run(() => !string.IsNullOrEmpty(path) && File.Exists(path) ? File.ReadAllText(path) : path);

        private string ResolvePath(string relativePath)
        {
            string dir = System.IO.Path.GetDirectoryName(FullPath) ?? string.Empty;
            return System.IO.Path.IsPathRooted(relativePath) ? relativePath : System.IO.Path.Combine(dir, relativePath);
        }

        /// <summary>
        /// Writes pending changes back to the backing file.
        /// </summary>
        void Commit();

        #endregion

        #region Meter database

        /// <summary>
        /// Raised when the meter entries change.
        /// </summary>
        event EventHandler DataChange;

        /// <summary>
        /// Describes where the entries come from (a file path or a URL).
        /// </summary>
        string TextSourceDefinition { get; }

        /// <summary>
        /// Text loaded in the background that replaces the entries on the next parse.
        /// </summary>
        string AsyncDataSource { set; }

        List<KnownMeterEntry> Items { get; }

        /// <summary>
        /// Rows that failed to parse, by row index and reason.
        /// </summary>
        IEnumerable<Tuple<int, string>> BadEntries { get; }

        /// <summary>
        /// A new store of the same kind reading from <paramref name="source"/>.
        /// </summary>
        IDataStore Derive(string source);

        /// <summary>
        /// Requires every parsed row to carry each of <paramref name="keys"/>.
        /// </summary>
        void ensureParsingContainsAllKeys(string[] keys);

        void Add(KnownMeterEntry entry);

        void AddRemoteDeviceEntry(string serialNumber, string ipAddress, int port, int retries);

        /// <summary>
        /// Marks entries that duplicate another; with <paramref name="useRemovalOnIssue"/> they
        /// are removed instead.
        /// </summary>
        void Redundancy(bool useRemovalOnIssue);

        /// <summary>
        /// Marks entries whose relay chain leads back to themselves.
        /// </summary>
        void DetectReflectiveLoop();

        string AsJson(bool includeBadRows = true, bool needBadEntryMark = true, bool noRelaysResident = false, bool logIssue = false);

        #endregion
    }
}
