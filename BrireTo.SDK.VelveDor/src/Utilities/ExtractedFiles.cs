using System;
using System.IO;

namespace BrireTo.SDK.VelveDor.Utilities
{
    /// <summary>
    /// One file taken out of a firmware archive.
    /// </summary>
    public class ExtractedFile
    {
        public ExtractedFile(FileInfo file)
        {
            File = file;
        }

        /// <summary>
        /// Where the file was written; null when it was not.
        /// </summary>
        public FileInfo File { get; }

        public override string ToString() => File?.FullName ?? string.Empty;
    }

    /// <summary>
    /// The files a firmware archive gave for one meter: the full update, the patch that updates
    /// from the previous version, and the version they install. <see cref="Empty"/> stands for an
    /// archive that gave nothing.
    /// </summary>
    public class ExtractedFiles
    {
        public static readonly ExtractedFiles Empty = new ExtractedFiles(null, null, null, null);

        public ExtractedFiles(ExtractedFile fullUpdateFile, ExtractedFile patchFile, string version, string archive)
        {
            FullUpdateFile = fullUpdateFile;
            PatchFile = patchFile;
            Version = version;
            Archive = archive;
        }

        public ExtractedFile FullUpdateFile { get; }

        public ExtractedFile PatchFile { get; }

        /// <summary>
        /// The firmware version, as its archive names it.
        /// </summary>
        public string Version { get; }

        /// <summary>
        /// The archive the files came from.
        /// </summary>
        public string Archive { get; }

        public bool HasFiles => FullUpdateFile?.File != null || PatchFile?.File != null;
    }

    /// <summary>
    /// What is stored about a meter's data: its USB serial (the hardware address in hex) and when
    /// it was last updated.
    /// </summary>
    public class MeterDataPaths
    {
        public int Id { get; set; }

        public string WinUsbSerial { get; set; }

        public DateTime? UpdateDate { get; set; }

        /// <summary>
        /// The folder the meter's files are kept in.
        /// </summary>
        public string DataPath { get; set; }
    }
}
