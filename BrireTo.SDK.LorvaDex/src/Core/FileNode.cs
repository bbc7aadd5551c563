using System;
using System.IO;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// One file of a meter's file list. The node is a copy of the JSON object the meter sent for
    /// the file, so a list of nodes can be published as a JArray as it is, and it adds where the
    /// file lands on disk and how far its download has got.
    /// </summary>
    public class FileNode : JObject
    {
        private const string IdKey = "id";
        private const string NameKey = "name";
        private const string TypeKey = "type";
        private const string SizeKey = "size";
        private const string DateKey = "date";
        private const string ModelKey = "model";

        /// <summary>
        /// Reads the file's fields from <paramref name="file"/>; a token that is not an object
        /// gives an empty, invalid node. The local path is the file name under
        /// <paramref name="root"/>.
        /// </summary>
        public FileNode(JToken file, DirectoryInfo root)
            : base(file as JObject ?? new JObject())
        {
            FileObject = file;
            Id = ReadValue(IdKey, -1);
            FileName = ReadValue<string>(NameKey, null);
            Type = ReadValue<string>(TypeKey, null);
            Size = ReadValue(SizeKey, 0L);
            DateTime = ReadValue(DateKey, default(DateTime));
            Model = ReadValue<string>(ModelKey, null);
            FullPathName = root != null && !string.IsNullOrEmpty(FileName)
                ? System.IO.Path.Combine(root.FullName, FileName)
                : FileName;
        }

        /// <summary>
        /// The token the meter sent for this file, unchanged.
        /// </summary>
        public JToken FileObject { get; }

        public int Id { get; }

        public string FileName { get; }

        /// <summary>
        /// File type as the meter names it (for example "SPL" or "SPP"). Hides the token type of
        /// the JObject, which is always Object for a node.
        /// </summary>
        public new string Type { get; }

        /// <summary>
        /// Size on the meter, in bytes.
        /// </summary>
        public long Size { get; }

        /// <summary>
        /// When the meter wrote the file.
        /// </summary>
        public DateTime DateTime { get; }

        /// <summary>
        /// Model of the meter that made the file.
        /// </summary>
        public string Model { get; }

        /// <summary>
        /// Where the downloaded file is stored.
        /// </summary>
        public string FullPathName { get; }

        /// <summary>
        /// A node is usable only when the meter gave both a name and a type.
        /// </summary>
        public bool Valid => !string.IsNullOrWhiteSpace(FileName) && !string.IsNullOrWhiteSpace(Type);

        /// <summary>
        /// Log files carry "LOG" in their type.
        /// </summary>
        public bool IsLogFile => Type != null && Type.IndexOf("LOG", StringComparison.OrdinalIgnoreCase) >= 0;

        /// <summary>
        /// Last known state of the download; null until a download was started.
        /// </summary>
        public DownloadState? DownloadStatus { get; set; }

        /// <summary>
        /// True once the download finished, or when the file is already on disk and no download
        /// is running.
        /// </summary>
        public bool Downloaded =>
            DownloadStatus == DownloadState.Done
            || (!Downloading && !string.IsNullOrEmpty(FullPathName) && File.Exists(FullPathName));

        public bool Downloading { get; set; }

        public bool Writing { get; set; }

        /// <summary>
        /// Set while the downloaded file is being converted.
        /// </summary>
        public bool ConvertingG4 { get; set; }

        /// <summary>
        /// Time of the last write to the local file.
        /// </summary>
        public DateTime WriteTime { get; set; }

        /// <summary>
        /// Bytes written to the local file so far.
        /// </summary>
        public long ByteCount { get; set; }

        /// <summary>
        /// Bytes of the last chunk written.
        /// </summary>
        public int ChunkBytesWritten { get; set; }

        /// <summary>
        /// Bytes received for this file so far.
        /// </summary>
        public long TotalBytesReceived { get; set; }

        private T ReadValue<T>(string key, T fallback)
        {
            var token = GetValue(key, StringComparison.OrdinalIgnoreCase);
            if (token == null || token.Type == JTokenType.Null)
            {
                return fallback;
            }

            try
            {
                return token.Value<T>();
            }
            catch (FormatException)
            {
                return fallback;
            }
            catch (InvalidCastException)
            {
                return fallback;
            }
        }
    }
}
