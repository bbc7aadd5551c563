using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.VelveDor.Interface;

namespace BrireTo.SDK.VelveDor.Utilities
{
    public partial class M831CZippedFirmwareUtility
    {
        /// <summary>
        /// What the firmware archives of the model 831C hold in their name.
        /// </summary>
        public const string ArchiveKey = "831C";

        /// <summary>
        /// The folder below the searched folder that the files are extracted into.
        /// </summary>
        public const string ExtractFolderName = "Firmware";

        private readonly KnownMeterEntry _entry;

        /// <summary>
        /// For a meter known only by its entry in the meter list.
        /// </summary>
        public M831CZippedFirmwareUtility(KnownMeterEntry entry)
        {
            _entry = entry;
        }

        /// <summary>
        /// The serial number of the meter the firmware is for.
        /// </summary>
        public string SerialNumber => _vm?.SerialNumber ?? _entry?.SerialNumber;

        /// <summary>
        /// Extracts the newest 831C firmware archive found in <paramref name="folder"/> or its
        /// "Updates" folder into "Firmware" below <paramref name="folder"/>;
        /// <see cref="ExtractedFiles.Empty"/> when there is none.
        /// </summary>
        public Task<ExtractedFiles> ExtractZippedFirmware(string folder)
        {
            return Task.Run(() =>
            {
                if (string.IsNullOrEmpty(folder))
                {
                    return ExtractedFiles.Empty;
                }

                FileInfo archive = FirmwareArchive.FindArchives(folder, ArchiveKey)
                    .Concat(FirmwareArchive.FindArchives(Path.Combine(folder, "Updates"), ArchiveKey))
                    .OrderByDescending(f => f.LastWriteTimeUtc)
                    .FirstOrDefault();
                return archive == null
                    ? ExtractedFiles.Empty
                    : FirmwareArchive.Extract(archive.FullName, Path.Combine(folder, ExtractFolderName));
            });
        }

        /// <summary>
        /// The meter folder written on or after <paramref name="updateDate"/> (the newest such):
        /// the folder holding what the meter recorded since its last update; null when there is
        /// none.
        /// </summary>
        public static FileNode FindTargetDirectory(IFileManagerViewModel fileManager, DateTime updateDate)
        {
            return fileManager?.FolderDict?.Values
                .Where(folder => folder.DateTime >= updateDate)
                .OrderByDescending(folder => folder.DateTime)
                .FirstOrDefault();
        }
    }
}
