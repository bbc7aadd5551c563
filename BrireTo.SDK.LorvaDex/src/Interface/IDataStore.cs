using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// A stored data source. As a file store it is one file (or a folder of files) read and
    /// written as a whole; as a meter database it holds the known-meter entries parsed from it,
    /// the hidden and selected meter ids and records kept by id.
    /// </summary>
    public partial interface IDataStore
    {
        #region File store

        /// <summary>
        /// Identifying key of the store; a clone's key carries a "_Clone" suffix.
        /// </summary>
        string Key { get; }

        /// <summary>
        /// Location the store reads and writes; setting it moves the store.
        /// </summary>
        string Path { get; set; }

        /// <summary>
        /// Folder that relative paths of this store resolve against.
        /// </summary>
        string DevicePath { get; }

        /// <summary>
        /// Raised when the backing file changes outside this store.
        /// </summary>
        event EventHandler DataChanged;

        /// <summary>
        /// The whole content, or null when the file does not exist.
        /// </summary>
        Task<byte[]> ReadBytesAsync();

        /// <summary>
        /// Replaces the whole content with <paramref name="text"/> (UTF-8).
        /// </summary>
        Task WriteBytesAsync(string text);

        /// <summary>
        /// Whether <paramref name="relativePath"/> exists in the store's folder.
        /// </summary>
        bool FileExists(string relativePath);

        /// <summary>
        /// Opens <paramref name="relativePath"/> (in the store's folder) for reading.
        /// </summary>
        Stream OpenCompleteFile(string relativePath);

        /// <summary>
        /// Reads the text at <paramref name="path"/>: a file path, or the text itself when no
        /// such file exists.
        /// </summary>
        Task<string> ReadAllTextAsync(string path);

        /// <summary>
        /// Writes pending changes back to the backing file.
        /// </summary>
        void Commit();

        /// <summary>
        /// Writes the store's file: the current state, or with <paramref name="writeChanges"/>
        /// false the content as it was last loaded or written.
        /// </summary>
        void WriteDataFile(bool writeChanges = true);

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
        /// Meter list text loaded in the background; setting it replaces the entries.
        /// </summary>
        string AsyncDataSource { set; }

        List<KnownMeterEntry> Items { get; }

        /// <summary>
        /// Rows that failed to parse, by row index and reason.
        /// </summary>
        IEnumerable<Tuple<int, string>> BadEntries { get; }

        /// <summary>
        /// Ids of the meters the user has hidden.
        /// </summary>
        ISet<int> Hidden { get; }

        /// <summary>
        /// Ids of the meters the user has selected.
        /// </summary>
        ISet<int> Selected { get; }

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

        /// <summary>
        /// The entry with <paramref name="serialNumber"/>, or null.
        /// </summary>
        KnownMeterEntry SearchMeterIndex(string serialNumber);

        /// <summary>
        /// Adds the entry, or copies its download policy onto the entry with the same serial
        /// number.
        /// </summary>
        void WriteDownloadEntry(KnownMeterEntry entry);

        /// <summary>
        /// Copies the download policy of <paramref name="entry"/> onto the stored entry with its
        /// id (or serial number), adding the entry when there is none.
        /// </summary>
        void WriteAutoDownload(KnownMeterEntry entry);

        void WriteNickname(int id, string nickname);

        #endregion

        #region Records

        /// <summary>
        /// Adds <paramref name="record"/>, replacing the record of its type with the same id.
        /// </summary>
        void Add<T>(T record) where T : class;

        IEnumerable<T> Read<T>() where T : class;

        void Remove<T>(int id) where T : class;

        /// <summary>
        /// Replaces the record with <paramref name="id"/> by what <paramref name="update"/>
        /// returns for it; a missing record is added when one can be created.
        /// </summary>
        void AddOrUpdate<T>(int id, Func<int, T, T> update) where T : class;

        /// <summary>
        /// Applies <paramref name="update"/> to every project entry matching
        /// <paramref name="predicate"/>.
        /// </summary>
        void Update(Func<ProjectEntry, bool> predicate, Action<ProjectEntry> update);

        /// <summary>
        /// Replaces the stored project entries and writes the file.
        /// </summary>
        void WriteProjects(IEnumerable<ProjectEntry> projects);

        #endregion
    }
}
