using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrireTo.SDK.LDDialogServiceStd;
using BrireTo.SDK.LDDialogServiceStd.ViewModels;
using BrireTo.SDK.VelveDor.Utilities;

namespace BrireTo.SDK.VelveDor.Update
{
    /// <summary>
    /// Gets update files for meters: out of firmware archives the user picks, or from the update
    /// folder.
    /// </summary>
    public class TransportApi
    {
        private readonly FileDialogService _fileDialogService;

        public TransportApi(FileDialogService fileDialogService)
        {
            _fileDialogService = fileDialogService ?? new FileDialogService();
        }

        /// <summary>
        /// Asks the view for files to open.
        /// </summary>
        public FileDialogService FileDialogService => _fileDialogService;

        /// <summary>
        /// Extracts the update files of <paramref name="zipArchive"/>; with no archive given the user
        /// picks one in <paramref name="dialog"/>. The files are written next to the archive, in a
        /// folder named after the meter's serial number when one is given.
        /// <see cref="ExtractedFiles.Empty"/> when no archive was picked or it held no firmware.
        /// </summary>
        public async Task<ExtractedFiles> GetUpdateFilesFromZipArchive(string serialNumber, string zipArchive, FileDialogViewModel dialog)
        {
            string archive = zipArchive;
            if (string.IsNullOrEmpty(archive) && dialog != null)
            {
                dialog.Filter = "Firmware archives (*.zip)|*.zip;*.ZIP";
                dialog.MultiSelect = false;
                bool? picked = await _fileDialogService.ShowOpenDialog(dialog).ConfigureAwait(false);
                archive = picked == true ? dialog.FullFileNames.FirstOrDefault() : null;
            }

            if (string.IsNullOrEmpty(archive))
            {
                return ExtractedFiles.Empty;
            }

            string target = Path.GetDirectoryName(archive);
            if (!string.IsNullOrEmpty(serialNumber))
            {
                target = Path.Combine(target ?? ".", serialNumber);
            }
            return await Task.Run(() => FirmwareArchive.Extract(archive, target)).ConfigureAwait(false);
        }

        /// <summary>
        /// The update files to use: <paramref name="serverFiles"/> when they hold any, else for a
        /// local search those of the newest archive in the update folder whose name holds
        /// <paramref name="nameKey"/>.
        /// </summary>
        public Task<ExtractedFiles> GetUpdateFile(ExtractedFiles serverFiles, Scope scope, string nameKey)
        {
            if (serverFiles != null && serverFiles.HasFiles)
            {
                return Task.FromResult(serverFiles);
            }

            if (scope != Scope.Local)
            {
                return Task.FromResult(ExtractedFiles.Empty);
            }

            return Task.Run(() =>
            {
                string folder = Visibility.Default.UpdatePath;
                FileInfo archive = FirmwareArchive.FindArchives(folder, nameKey).FirstOrDefault();
                return archive == null ? ExtractedFiles.Empty : FirmwareArchive.Extract(archive.FullName, folder);
            });
        }
    }
}
