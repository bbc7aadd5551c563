using System;
using System.Collections.Generic;
using System.Linq;
using BrireTo.SDK.TeldeVex.Interface;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.TeldeVex;
using BrireTo.SDK.LorvaDex.Utilities;
using System.IO;
using BrireTo.SDK.MimeMex;
using ReactiveUI;
using BrireTo.SDK.LDDialogServiceStd;
using System.Runtime.CompilerServices;
using BrireTo.SDK.ObviRa.Base;
using BrireTo.SDK.ObviRa.Entities;
using BrireTo.SDK.LDTranslateManagerStd;
using GalaSoft.MvvmLight.Ioc;
using BrireTo.SDK.ObviRa.Repository;
using NeoSmart.AsyncLock;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.ObviRa.Models {
    /// <summary>
    /// Firmware 4.1 implementation of manifest management.
    /// </summary>
    public class FileManagerHelperSlm_v4_1 : FileManagerHelperBase {
        /// <summary>
        /// This firmware reports no manifest.
        /// </summary>
        public override bool HasManifest => false;
    }

    /// <summary>
    /// Firmware 4.6.2 implementation of manifest management.
    /// </summary>
    public class FileManagerHelperSlm_v4_6_2 : FileManagerHelperSlm_v4_1 {
        /// <summary>
        /// This firmware keeps the 4.1 behaviour but does not require file list updates.
        /// </summary>
        public override bool IsFileListUpdateRequired => false;
    }

    /// <summary>
    /// FileManagerModel
    /// 
    /// This class will:
    /// - Track seismograph files in a seismo folder tree
    /// - Track seismograph files in a flat filesystem (with SLM, flat is the default)
    /// - Index the filesystem, with or without ddl file support
    /// 
    /// Use this class for all file management on the device.
    /// </summary>
    public partial class FileManagerModel {

        #region Fields

        private readonly IRepositoryProvider _repositoryProvider;
        private readonly IPathProvider _pathProvider;
        private readonly IPersistenceManager _options;

        private readonly string _dbFilePath;
        private IRepository<FileSummary> _nodes;
        private readonly string[] _extList;
        private readonly TranslateManager _transMgr;
        private AsyncLock _lock = new AsyncLock();
        private bool _localAutoDeleteEnabled;
        private TimeSpan _localAutoDeleteAge;
        private ILogFile _log;
        private ILogProvider _logProvider;

        #endregion

        #region Properties 

        /// <summary>
        /// The initialization task.
        /// </summary>
        public Task Initialized { get; private set; }

        #endregion

        #region Construction

        /// <summary>
        /// Class Constructor
        /// </summary>
        /// <param name="pathProvider">Object with information about the starting path on this platform</param>
        public FileManagerModel(IRepositoryProvider repositoryProvider, IPathProvider pathProvider, IPersistenceManager options = null, ILogProvider logProvider = null) {
            _repositoryProvider = repositoryProvider;
            _pathProvider = pathProvider;
            _options = options ?? SimpleIoc.Default.GetInstance<IPersistenceManager>();
            // A stored list of extensions takes precedence over the built-in defaults.
            _extList = _options.Get<string[]>(nameof(AppConstants.ListedFileExtensionsKey)) 
                ?? AppConstants.ListedFileExtensions.ToArray();

            _dbFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), AppConstants.ResultFileSummaryDatabase);
            _nodes = repositoryProvider.FetchResultFileSummaryRepository();

            // Translation capability initialization.
            _transMgr = TranslateManager.Instance;

            // Logging setup.
            _logProvider = logProvider ?? LDApp.Instance.LogProvider;
            _log = _logProvider.GetLogger(nameof(FileManagerModel));
            // The auto-delete settings are read once here and re-read on every options change
            // through the handler below.
            ReadLocalAutoDeleteOptions();     // Update once at the start.
            _options.OptionsChanged += _options_OptionsChanged;  // Subscribe to get updated intervals.

        }
        #endregion

        #region Methods

        private void _options_OptionsChanged(object sender, OptionChangeType e) {
            ReadLocalAutoDeleteOptions();
        }

        private void ReadLocalAutoDeleteOptions() {
            _localAutoDeleteEnabled = _options.GetOrSet(nameof(AppConstants.LdwAutoFileDeleteEnabledKey), AppConstants.LdwAutoFileDeleteEnabledValue);
            // The day count from options is turned into a TimeSpan. A value of 0 gives a zero age.
            _localAutoDeleteAge = TimeSpan.FromDays(_options.GetOrSet(nameof(AppConstants.LdwAutoFileDeleteDaysKey), AppConstants.LdwAutoFileDeleteDaysValue));
            _log.Debug($"Deletion options read. Enabled={_localAutoDeleteEnabled}, Age={_localAutoDeleteAge.TotalDays} days.");
        }

        /// <summary>
        /// Lists the file summaries.
        /// </summary>
        /// <returns>The file summaries.</returns>
        /// <param name="folderPath">Folder.</param>
        public async Task<List<FileSummary>> ListFileSummaries(string folderPath) {
            // Get a list of project type files in this folder.
            return await _nodes.GetWhere(fs => fs.Folder == folderPath);
        }

        /// <summary>
        /// Lists the file summaries.
        /// </summary>
        /// <returns>The file summaries.</returns>
        /// <param name="folderPath">Folder.</param>
        public async Task<JArray> ListFileSummariesJson(string folderPath) {
            // Get a list of project type files in this folder.
            var files = await _nodes.GetWhere(fs => fs.Folder == folderPath);
            return JArray.FromObject(files);
        }

        #region ReingestFactory-style methods

        /// <summary>
        /// Searches the file summaries.
        /// </summary>
        /// <returns>The matching file summaries.</returns>
        public async Task<JArray> ListFileSummariesJson(string model, string serialNumber, string searchString, string project) {
            // The search is available only on ResultFileSummaryRepository. It cannot work with any
            // other repository type.
            var files = await (_nodes as ResultFileSummaryRepository)?.FileSearch(model, serialNumber, searchString, project);
            return JArray.FromObject(files);
        }

        #endregion


        /// <summary>
        /// Gets or fetches a file summary that matches the given file info.
        /// </summary>
        /// <returns>The found file summary, null otherwise.</returns>
        /// <param name="file">The file to match.</param>
        public async Task<FileSummary> GetFileSummary(FileInfo file) {
            // Try to find the row matching this file. If we don't find it, then 
            // attach as a new row.
            var id = new FileSummary(file).Id;
            // The Id is derived by the FileSummary constructor from the file, so two FileInfo
            // objects for the same file give the same lookup key.
            return await _nodes.GetFirstOrNullWhere(fs => fs.Id == id);
        }

        /// <summary>
        /// Saves the FS file summary to the database file system table.
        /// </summary>
        /// <returns>The number of rows updated. We expect 1 on successful update, 0 otherwise.</returns>
        /// <param name="localFileName">The fully qualified local file name reference.</param>
        public async Task<int> SaveFileSummary(string localFileName) =>
        // Initialize the file system object. The new row has null record content until
        // is compiled but the file attributes are valid. 
        await SaveFileSummary(new FileSummary(localFileName));

        /// <summary>
        /// Save the file summary.
        /// </summary>
        /// <returns>The count of new rows.</returns>
        /// <param name="summary">The file summary.</param>
        public async Task<int> SaveFileSummary(FileSummary summary) {
            // Try to find the row matching this file. If we don't find it, then 
            // attach as a new row.
            FileSummary fileSummary = await GetFileSummary(new FileInfo(summary.FullName));
            // An existing row is never overwritten, and 0 is returned for it. Only a new row is
            // saved.
            if (fileSummary is null) {
                return await _nodes.SaveAsync(summary);
            }
            return 0;
        }

        /// <summary>
        /// Saves the file summary and the record to the database using the file attributes as the primary key.
        /// </summary>
        /// <returns>1 when saved.</returns>
        /// <param name="newRecord">The record.</param>
        /// <param name="name">The file name.</param>
        public async Task<int> SaveFileSummary(ILDRecord newRecord, string name) {
            // The summary and index rows are written under the provider's RepositoryLock, so other
            // holders of that lock never see one row without the other.
            using (await _repositoryProvider.RepositoryLock.LockAsync()) {
                await _repositoryProvider.FetchResultFileSummaryRepository().SaveAsync(new FileSummary(new FileInfo(name), newRecord));
                // The index row links the record's DeviceFileId to the local file name.
                await _repositoryProvider.FetchResultFileIndexRepository().SaveAsync(new FileIndex(newRecord.DeviceFileId, name));
                return 1;
            }
        }

        /// <summary>
        /// Removes all not found files.
        /// </summary>
        /// <returns>The all not found files.</returns>
        public async Task RemoveAllNotFoundFiles() {
            // This removes every row still flagged as not existing.
            await _nodes.DeleteWhereAsync(fs => !fs.FileExists);
        }

        /// <summary>
        /// Gets the file or folder object for this file or folder name on the device.
        /// </summary>
        /// <returns>The file system object.</returns>
        /// <param name="fileOrFolderName">File or folder name.</param>
        public static async Task<FileSummary> GetFileOrFolderObject(string fileOrFolderName) {
            // The name is resolved under LocalApplicationData. Anything that is not an existing
            // file is treated as a folder, and null is returned if that folder does not exist
            // either.
            if (File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), fileOrFolderName))) {
                return await GetFile(fileOrFolderName);
            } else {
                return await GetFolder(fileOrFolderName);
            }

        }

        /// <summary>
        /// Initializes a file system object for the given named object.
        /// </summary>
        /// <returns>The file.</returns>
        /// <param name="filename">Filename.</param>
        protected static Task<FileSummary> GetFile(string filename) {
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), filename);
            if (File.Exists(path)) {
                return Task.FromResult(new FileSummary(new FileInfo(path)));
            }

            return Task.FromResult<FileSummary>(null);
        }

        /// <summary>
        /// Initializes a file system object for the given named object.
        /// </summary>
        /// <returns>The folder.</returns>
        /// <param name="foldername">Folder name.</param>
        protected static Task<FileSummary> GetFolder(string foldername) {
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), foldername);
            if (Directory.Exists(path)) {
                // A folder is also represented as a FileSummary, built from a FileInfo of its full
                // path.
                return Task.FromResult(new FileSummary(new FileInfo(new FileInfo(path).FullName)));
            }

            return Task.FromResult<FileSummary>(null);
        }

        /// <summary>
        /// Recursive find for files from a folder.
        /// This method will update the database based on file system content.
        /// </summary>
        /// <returns>The awaiter.</returns>
        /// <param name="folderPath">Folder path.</param>
        public async Task UpdateDatabaseFromFolder(string folderPath) {
            await Task.Run(
                async () => {
                    // Use recursive folder find to locate files.
                    var files = RecursiveFileFinder(folderPath);
                    var fileSummaries = await ListFileSummaries(folderPath);
                    // Add records for the files that don't exist in the database.
                    // Check each file to see if it is in the database.
                    foreach (var file in files) {
                        // Look up the file. If found, skip. If not, add to the database.
                        var index = fileSummaries.FindIndex(fs => fs.Folder == file.DirectoryName && fs.Name == file.Name);
                        FileSummary fileSummary = null; ;
                        if (index == -1) {
                            // Add the file to the list.
                            await _nodes.SaveAsync(new FileSummary(file));
                        } else {
                            // Get the summary to were (checking exists and changed?)
                            fileSummary = fileSummaries[index];
                        }
                        // Resave to update data table contents if the file has changed. If
                        // there is no record, lay in the file anyway as an existing file. We can
                        // examine it when we display it.
                        var definition = _extList.FirstOrDefault(e => e.Replace("*", "") == file.Extension);
                        // A summary is saved only for listed extensions, and only when there is no
                        // existing row or the file's change time differs from the stored one.
                        if (definition != null && (fileSummary == null || fileSummary.Changed != fileSummary.FileChanged)) {
                            await _nodes.SaveAsync(new FileSummary(file));
                        }
                        // Endif: We found a file that should be in the list.
                    }

                    // Now, prune the list of existing files that are no longer reported in the 
                    // filesystem.
                    foreach (var fs in fileSummaries) {
                        var file = new FileInfo(fs.FullName);
                        // Pruning uses the rows read before this loop, so rows added above are
                        // never removed in the same pass.
                        if (!file.Exists || !_extList.Any(e => e.Replace("*", "") == file.Extension)) {
                            await _nodes.DeleteAsync(fs);
                        }
                    }
                });
        }

        /// <summary>
        /// Recursive find for files from a folder.
        /// This method will update the database based on stored file system content.
        /// </summary>
        /// <returns>The awaiter.</returns>
        /// <param name="folderPath">Folder path.</param>
        public async Task UpdateFolderFromDatabase(string folderPath) {
            await Task.Run(
                async () => {
                    // Use recursive folder find to locate files evaluated for their presence.
                    var files = RecursiveFileFinder(folderPath, f => { _ = SetDatabaseFilesExistStatus(f); }, true);
                    var fileSummaries = await ListFileSummaries(folderPath);
                    List<FileIndex> fileIndexRows = null;
                    // File index rows are loaded only when indexing on startup is enabled.
                    // Otherwise index rows for missing files are left in place.
                    if (_options.GetOrSet<bool>(nameof(AppConstants.IndexFilesOnStartupKey), AppConstants.IndexFilesOnStartupValue)) {
                        fileIndexRows = await _repositoryProvider.FetchResultFileIndexRepository().GetAllAsync();
                    }
                    // Prune the list of existing files that are no longer reported in the 
                    // filesystem. This will only have non-existent files. We then remove them and 
                    // update autodelete information.
                    foreach (var fs in fileSummaries) {
                        var file = new FileInfo(fs.FullName);
                        // A row is pruned when its file is gone or its extension is no longer in
                        // the listed extensions.
                        if (!file.Exists || !_extList.Any(e => e.Replace("*", "") == file.Extension)) {
                            await _nodes.DeleteAsync(fs);
                            // This blocks for at most 5 seconds, then continues whether or not the
                            // delete finished.
                            _repositoryProvider.FetchResultFileAutoDeleteRepository().DeleteAsync(fs.Id).Wait(5000);
                            if (fileIndexRows != null) {
                                // Index rows are matched by full file name, not by the summary Id.
                                var fileIndex = fileIndexRows.FirstOrDefault(r => r.FileName == file.FullName);
                                if (fileIndex != null) {
                                    await _repositoryProvider.FetchResultFileIndexRepository().DeleteAsync(fileIndex.Id);
                                }
                            }
                        }
                    }
                });
        }

        private async Task SetDatabaseFilesExistStatus(FileInfo file) {
            if (file.Exists) {
                await _repositoryProvider.FetchResultFileSummaryRepository().SetFileExistsStatus(file, true);
            }
        }

        /// <summary>
        /// Recursively examines folders for files.
        /// </summary>
        /// <returns>The folder files from folders.</returns>
        /// <param name="folderPath">Folder path.</param>
        private IEnumerable<FileInfo> RecursiveFileFinder(string folderPath, Action<FileInfo> action = null, bool skipFilesInThisFolder = false) {

            // Look for files here.
            var files = new List<FileInfo>();
            var dir = new DirectoryInfo(folderPath);
            if (!skipFilesInThisFolder) {
                foreach (var extension in _extList) {
                    // A "*" in a configured extension is removed, so "*.x" and ".x" give the same
                    // pattern. Each extension's files are ordered newest first, but the combined
                    // list stays grouped by extension order.
                    files.AddRange(dir.GetFiles("*" + extension.Replace("*", "")).OrderByDescending(f => f.LastWriteTime));
                }
                // The action runs on every file found at this level, before any subfolders are
                // visited.
                files.ForEach(f => action?.Invoke(f));
            }

            foreach (var item in dir.EnumerateDirectories()) {
                // Recursion passes the action on but not the skip flag, so every subfolder level
                // is scanned for files.
                files.AddRange(RecursiveFileFinder(item.FullName, action));
            }
            return files;
        }

        /// <summary>
        /// Does this file or folder name exist on the device?
        /// </summary>
        /// <returns>true if exists, false otherwise.</returns>
        /// <param name="path">Path.</param>
        public Task<bool> DoesFileExist(string path) {
            return Task.FromResult(File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), path)));
        }

        /// <summary>
        /// Does this file or folder name exist on the device?
        /// </summary>
        /// <returns>true if exists, false otherwise.</returns>
        /// <param name="path">Path.</param>
        public Task<bool> DoesFolderExist(string path) {
            return Task.FromResult(Directory.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), path)));
        }

        public async Task<int> DeleteFileAndFileSummaryEntry(string name, Action<Exception> action = null) {
            var file = new FileInfo(name);
            // A missing file returns 0 without touching the database.
            if (file.Exists) {
                try {
                    // The summary is built before the file is deleted, while the file attributes
                    // used for its Id can still be read.
                    var fileSummary = new FileSummary(file);
                    // The file is deleted before its rows. If the file delete throws, the rows are
                    // kept.
                    file.Delete();
                    await _repositoryProvider.FetchResultFileSummaryRepository().DeleteAsync(fileSummary.Id);
                    // The index rows are removed by a condition on FileID using the
                    // summary Id.
                    await _repositoryProvider.FetchResultFileIndexRepository().DeleteWhereAsync(r => r.FileID == fileSummary.Id);
                    _log.Trace($"Deleted {name} and table entry");
                    return 1;
                } catch (Exception ex) {
                    // Log this error.
                    _log.Error($"Failed to delete {name}. Error: {ex.Message}.");
                    // When no action is given, the exception is handled with UI. Otherwise it goes
                    // through the non-UI handler. In both cases it is rethrown.
                    _ = action == null ? ExceptionPolicy.HandleExceptionWithUI(ex, _logProvider) : ExceptionPolicy.HandleException(ex, _logProvider);
                    throw;
                }
            }
            return 0;
        }

        /// <summary>
        /// Conditional deletion of the result file. The file is checked to ensure that it is auto 
        /// delete enabled prior to deleting the file.
        /// </summary>
        /// <returns>1 if deleted, 0 otherwise.</returns>
        /// <param name="name">file name string.</param>
        public async Task<int> ResultFileAutoDelete(string name, Action<Exception> action = null) {

            // _lock serializes the three result-file delete methods on this instance. It is
            // separate from the repository provider's RepositoryLock used when saving.
            using (await _lock.LockAsync()) {
                try {
                    var file = new FileInfo(name);
                    // Starts from the global setting read from options. A per-file auto-delete row
                    // can override it below.
                    var fileDeletionAllowed = _localAutoDeleteEnabled;

                    if (file.Exists) {
                        // Validate that this file is in our record keeping system.
                        FileSummary fileSummary = await GetFileSummary(file);
                        // Only files with a summary row whose Source is MicDat are considered.
                        // Unindexed files and files from other sources return 0.
                        if (fileSummary != null && fileSummary.Source == Source.MicDat) {
                            // Validate that auto deletion is allowed for this user.
                            var autodelete = await _repositoryProvider.FetchResultFileAutoDeleteRepository().GetFirstOrNullWhere(r => r.Id == fileSummary.Id);
                            // We may check the value of fileDeletionAllowed because it was set in the properties prior to this method call.
                            if (autodelete != null) {
                                fileDeletionAllowed = autodelete.FileDeletionAllowed;
                            }
                            // Deletion needs both the global auto-delete switch and the per-file
                            // flag. The per-file flag starts from the global value and is replaced
                            // only when an auto-delete row exists, so a file with no row depends
                            // on the global switch alone.
                            if (_localAutoDeleteEnabled && fileDeletionAllowed) {
                                file.Delete();
                                await _repositoryProvider.FetchResultFileSummaryRepository().DeleteAsync(fileSummary.Id);
                                await _repositoryProvider.FetchResultFileIndexRepository().DeleteWhereAsync(r => r.FileID == fileSummary.Id);
                                await _repositoryProvider.FetchResultFileAutoDeleteRepository().DeleteAsync(fileSummary.Id);
                                _log.Trace($"Deleted {name}");
                                return 1;
                            }
                        }
                    }
                } catch (Exception ex) {
                    // Errors are handled here and not rethrown, so callers see 0 both when
                    // deletion was not allowed and when it failed.
                    _ = action == null ? ExceptionPolicy.HandleExceptionWithUI(ex, _logProvider) : ExceptionPolicy.HandleException(ex, _logProvider); 
                }
            }
            return 0;
        }

        public async Task<int> ResultFileAutoDeleteIgnoringConstraints(string name, int days, Action<Exception> action = null) {
            using (await _lock.LockAsync()) {
                try {
                    var file = new FileInfo(name);
                    var fileDeletionAllowed = true;
                    var now = DateTimeOffset.Now;
                    _log.Debug($"Deleting {name}. {days} days.");

                    if (file.Exists) {
                        FileSummary fileSummary = await GetFileSummary(file);
                        if (fileSummary != null && fileSummary.Source == Source.MicDat) {
                            var autodelete = await _repositoryProvider.FetchResultFileAutoDeleteRepository().GetFirstOrNullWhere(r => r.Id == fileSummary.Id);
                            if (autodelete != null) {
                                _log.Debug($"{name}, age {(now - autodelete.FileReceivedTime).TotalDays:F2} days, allowed={autodelete.FileDeletionAllowed}.");
                                fileDeletionAllowed = autodelete.FileDeletionAllowed;
                            }
                            // The global switch is ignored here, but a per-file row that forbids
                            // deletion still blocks it. Age is measured from the summary's Created
                            // time and must be strictly greater than days. With days = 30, a file
                            // 30.5 days old is deleted and one exactly 30.0 days old is kept.
                            if (fileDeletionAllowed && (now - fileSummary.Created).TotalDays > days) {
                                file.Delete();
                                await _repositoryProvider.FetchResultFileSummaryRepository().DeleteAsync(fileSummary.Id);
                                await _repositoryProvider.FetchResultFileIndexRepository().DeleteWhereAsync(r => r.FileID == fileSummary.Id);

                                // Update the database to remove the old location from the auto delete records.
                                var oldPath = file.FullName;
                                // Any auto-delete row whose OldPath still points at this location
                                // is cleared before this file's own row is removed, so no row
                                // keeps referring to a file that no longer exists.
                                var autodeleteRows = await _repositoryProvider.FetchResultFileAutoDeleteRepository().GetWhere(r => r.OldPath == oldPath);
                                foreach (var row in autodeleteRows) {
                                    row.OldPath = "";
                                }
                                // The cleared OldPath values only persist through this batch
                                // update. Changing the objects in the loop alone writes nothing.
                                await _repositoryProvider.FetchResultFileAutoDeleteRepository().UpdateRowsAsync(autodeleteRows);
                                await _repositoryProvider.FetchResultFileAutoDeleteRepository().DeleteAsync(fileSummary.Id);
                                _log.Trace($"Deleted {name}");
                                return 1;
                            }
                        }
                    }
                } catch (Exception ex) {
                    _ = action == null ? ExceptionPolicy.HandleExceptionWithUI(ex, _logProvider) : ExceptionPolicy.HandleException(ex, _logProvider);
                }
            }
            return 0;
        }

        /// <summary>
        /// Updates the location of the AutoDelete row, adding the oldPath, and then deleting the file summary and index values.
        /// </summary>
        /// <returns>The number of rows affected.</returns>
        /// <param name="oldPath">The file previous location.</param>
        public async Task<int> ResultFileAutoUpdateIgnoringConstraints(string name, string oldPath, Action<Exception> action = null) {
            using (await _lock.LockAsync()) {
                try {
                    var file = new FileInfo(name);
                    // The default is false, so a file with no auto-delete row is never relocated
                    // here.
                    var fileDeletionAllowed = false;

                    if (file.Exists) {
                        FileSummary fileSummary = await GetFileSummary(file);
                        if (fileSummary != null && fileSummary.Source == Source.MicDat) {
                            var autodelete = await _repositoryProvider.FetchResultFileAutoDeleteRepository().GetFirstOrNullWhere(r => r.Id == fileSummary.Id);
                            if (autodelete != null) {
                                fileDeletionAllowed = autodelete.FileDeletionAllowed;
                            }
                            // If autodelete is null, fileDeletionAllowed is still false and the &&
                            // stops before autodelete.OldPath is read. Keep this order. A matching
                            // OldPath means the move is already recorded, so nothing is done and 0
                            // is returned.
                            if (fileDeletionAllowed && autodelete.OldPath != oldPath) {
                                file.Delete();
                                await _repositoryProvider.FetchResultFileSummaryRepository().DeleteAsync(fileSummary.Id);
                                await _repositoryProvider.FetchResultFileIndexRepository().DeleteWhereAsync(r => r.FileID == fileSummary.Id);
                                // The auto-delete row is kept and updated with the previous
                                // location. The summary and index rows are deleted.
                                autodelete.OldPath = oldPath;
                                await _repositoryProvider.FetchResultFileAutoDeleteRepository().UpdateAsync(autodelete);
                                _log.Trace($"Renamed {oldPath} to {name}");
                                return 1;
                            }
                        }
                    }
                } catch (Exception ex) {
                    _ = action == null ? ExceptionPolicy.HandleExceptionWithUI(ex, _logProvider) : ExceptionPolicy.HandleException(ex, _logProvider);
                }
            }
            return 0;
        }
        #endregion
    }
}
