using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using BrireTo.SDK.LorvaDex.Interface;

namespace BrireTo.SDK.ObviRa.Entities
{
    /// <summary>
    /// The local file side of a summary: where the file is, when it changed and where it came from.
    /// The Id is derived from the file's full name, so every summary of one file has the same key.
    /// </summary>
    public partial class FileSummary
    {
        /// <summary>
        /// For the repository, which builds rows from the table.
        /// </summary>
        public FileSummary()
        {
        }

        public FileSummary(string fileName)
            : this(new FileInfo(fileName))
        {
        }

        public FileSummary(FileInfo file)
        {
            if (file == null)
                throw new ArgumentNullException(nameof(file));

            Id = IdFor(file.FullName);
            Folder = file.DirectoryName;
            Name = file.Name;
            FullName = file.FullName;
            FilePath = file.FullName;
            FileType = file.Extension;
            FileExists = file.Exists;
            Source = Source.Unknown;
            Created = DateTimeOffset.Now;
            if (file.Exists)
            {
                Created = new DateTimeOffset(file.CreationTimeUtc);
                FileSize = file.Length;
                Changed = file.LastWriteTimeUtc;
                LastModifiedTime = new DateTimeOffset(file.LastWriteTimeUtc).ToUnixTimeSeconds();
            }
        }

        /// <summary>
        /// A summary of a file holding a meter record: the record's values next to the file's.
        /// </summary>
        public FileSummary(FileInfo file, ILDRecord record)
            : this(file)
        {
            if (record == null)
                throw new ArgumentNullException(nameof(record));

            Source = Source.MicDat;
            Model = record.Model;
            SerialNumber = record.SerialNumber;
            Metric1Type = record.Metric1Type;
            Metric1Level = record.Metric1Level;
            StartTime = record.StartTimeSeconds;
            RunTime = record.RunTimeSeconds;
            User = record.User;
            Location = record.Location;
            JobDescription = record.JobDescription;
            Notes = record.GenInfoNote;
            NumEvents = record.NumEvents;
            NumOverloads = record.NumOverloads;
            FwVersion = record.FwVersion;
        }

        /// <summary>
        /// The folder that holds the file.
        /// </summary>
        [SQLite.Indexed]
        public string Folder { get; set; }

        /// <summary>
        /// The file's name without its folder.
        /// </summary>
        public string Name { get; set; }

        public string FullName { get; set; }

        /// <summary>
        /// The file's last write time (UTC) when the row was written.
        /// </summary>
        public DateTime Changed { get; set; }

        /// <summary>
        /// The file's last write time (UTC) now; differs from <see cref="Changed"/> once the file
        /// was written after the row. MinValue when the file is gone.
        /// </summary>
        [SQLite.Ignore]
        public DateTime FileChanged => File.Exists(FullName) ? File.GetLastWriteTimeUtc(FullName) : DateTime.MinValue;

        /// <summary>
        /// Where the file came from.
        /// </summary>
        public Source Source { get; set; }

        /// <summary>
        /// When the file was made (when the row was made, for a file that is not there).
        /// </summary>
        public DateTimeOffset Created { get; set; }

        /// <summary>
        /// Whether the file was found on the last look at the file system.
        /// </summary>
        public bool FileExists { get; set; }

        /// <summary>
        /// The key of the file with this full name: the first four bytes of the SHA-256 of the name,
        /// kept positive.
        /// </summary>
        public static int IdFor(string fullName)
        {
            using (var sha = SHA256.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(fullName ?? string.Empty));
                return BitConverter.ToInt32(hash, 0) & int.MaxValue;
            }
        }
    }
}
