using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;

namespace BrireTo.SDK.VelveDor.Utilities
{
    /// <summary>
    /// Reads firmware archives. An archive (.zip) holds the firmware images of one release: the
    /// entry whose name says "patch" updates from the previous version, the other image is the full
    /// update. The release's version is the text of a "version" entry when there is one, else the
    /// last version number (digits and dots) in the archive's name, e.g. "fw_2.3.10.zip".
    /// </summary>
    public static class FirmwareArchive
    {
        /// <summary>
        /// Endings of firmware image entries.
        /// </summary>
        public static readonly string[] ImageExtensions = { ".bin", ".fw", ".dfu", ".hex", ".img", ".ini" };

        private static readonly Regex s_versionPattern = new Regex(@"\d+(\.\d+)+", RegexOptions.Compiled);

        /// <summary>
        /// The archives in <paramref name="folder"/> whose name holds <paramref name="nameKey"/>
        /// (all when it is empty), newest first.
        /// </summary>
        public static IReadOnlyList<FileInfo> FindArchives(string folder, string nameKey)
        {
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                return Array.Empty<FileInfo>();
            }

            return new DirectoryInfo(folder)
                .EnumerateFiles("*.zip", SearchOption.TopDirectoryOnly)
                .Where(f => string.IsNullOrEmpty(nameKey) || f.Name.IndexOf(nameKey, StringComparison.OrdinalIgnoreCase) >= 0)
                .OrderByDescending(f => f.LastWriteTimeUtc)
                .ToList();
        }

        /// <summary>
        /// The names of the firmware images in the archive.
        /// </summary>
        public static IReadOnlyList<string> ListImages(string archivePath)
        {
            using (ZipArchive archive = ZipFile.OpenRead(archivePath))
            {
                return archive.Entries.Where(IsImage).Select(e => e.FullName).ToList();
            }
        }

        /// <summary>
        /// Writes the archive's images into a folder named after the archive below
        /// <paramref name="targetFolder"/>; <see cref="ExtractedFiles.Empty"/> when the archive holds
        /// none.
        /// </summary>
        public static ExtractedFiles Extract(string archivePath, string targetFolder)
        {
            if (string.IsNullOrEmpty(archivePath) || !File.Exists(archivePath))
            {
                return ExtractedFiles.Empty;
            }

            string folder = Path.Combine(targetFolder ?? Path.GetDirectoryName(archivePath) ?? ".", Path.GetFileNameWithoutExtension(archivePath));
            using (ZipArchive archive = ZipFile.OpenRead(archivePath))
            {
                List<ZipArchiveEntry> images = archive.Entries.Where(IsImage).ToList();
                if (images.Count == 0)
                {
                    return ExtractedFiles.Empty;
                }

                Directory.CreateDirectory(folder);
                ZipArchiveEntry patchEntry = images.FirstOrDefault(e => e.Name.IndexOf("patch", StringComparison.OrdinalIgnoreCase) >= 0);
                ZipArchiveEntry fullEntry = images.Where(e => e != patchEntry).OrderByDescending(e => e.Length).FirstOrDefault();

                ExtractedFile full = fullEntry == null ? null : new ExtractedFile(Write(fullEntry, folder));
                ExtractedFile patch = patchEntry == null ? null : new ExtractedFile(Write(patchEntry, folder));
                return new ExtractedFiles(full, patch, ReadVersion(archive, archivePath), archivePath);
            }
        }

        /// <summary>
        /// Compares two version texts number by number; a missing number counts as zero.
        /// </summary>
        public static int CompareVersions(string left, string right)
        {
            int[] a = ParseVersion(left);
            int[] b = ParseVersion(right);
            for (int i = 0; i < Math.Max(a.Length, b.Length); i++)
            {
                int x = i < a.Length ? a[i] : 0;
                int y = i < b.Length ? b[i] : 0;
                if (x != y)
                {
                    return x.CompareTo(y);
                }
            }
            return 0;
        }

        private static int[] ParseVersion(string version)
        {
            Match match = s_versionPattern.Match(version ?? string.Empty);
            if (!match.Success)
            {
                return Array.Empty<int>();
            }
            return match.Value.Split('.').Select(p => int.TryParse(p, out int n) ? n : 0).ToArray();
        }

        private static bool IsImage(ZipArchiveEntry entry) =>
            !string.IsNullOrEmpty(entry.Name)
            && ImageExtensions.Contains(Path.GetExtension(entry.Name), StringComparer.OrdinalIgnoreCase);

        private static FileInfo Write(ZipArchiveEntry entry, string folder)
        {
            string path = Path.Combine(folder, entry.Name);
            entry.ExtractToFile(path, true);
            return new FileInfo(path);
        }

        private static string ReadVersion(ZipArchive archive, string archivePath)
        {
            ZipArchiveEntry versionEntry = archive.Entries.FirstOrDefault(e =>
                string.Equals(Path.GetFileNameWithoutExtension(e.Name), "version", StringComparison.OrdinalIgnoreCase));
            if (versionEntry != null)
            {
                using (var reader = new StreamReader(versionEntry.Open()))
                {
                    string text = reader.ReadToEnd().Trim();
                    if (text.Length > 0)
                    {
                        return text;
                    }
                }
            }

            MatchCollection matches = s_versionPattern.Matches(Path.GetFileNameWithoutExtension(archivePath));
            return matches.Count > 0 ? matches[matches.Count - 1].Value : null;
        }
    }
}
