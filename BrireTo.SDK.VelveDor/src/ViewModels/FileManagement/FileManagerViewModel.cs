/*
 * Tracks the files a connected device reports, keeps them in a cache keyed by file name, and
 * converts each downloaded file when its device stream closes. Messages drive the work:
 * "FileMgrList" refreshes the cache and the bound FileList, "FileMgrDownloadtoService" starts
 * downloads, and "OpenDeviceCsv" clears the device folder. Stream_Written copies progress onto the
 * cached node and posts it. Stream_Closed removes the finished file from the pending queue and
 * sends it to activity splitting, SPP conversion or G4 conversion and export, depending on its
 * type. SendDownloadFinishedMsg and the "FileMgrList" handler share _tcs: the first replaces it
 * and the second completes it.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Text;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Extensions;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.MVVM;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.LDDialogServiceStd.Core;
using BrireTo.SDK.ObviRa.Models;
using BrireTo.SDK.LDTranslateManagerStd;
using BrireTo.SDK.VelveDor.Conversion;
using BrireTo.SDK.VelveDor.Interface;
using Microsoft.Win32.SafeHandles;
using NeoSmart.AsyncLock;
using NodaTime;
using SQLite;
using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Services;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Splat;

namespace BrireTo.SDK.VelveDor.ViewModels.FileManagement
{
	public partial class FileManagerViewModel : ReactiveObservableBase, IFileManagerViewModel
	{
		/// <summary>
		/// Created in the constructor with the target's ConnectionKey as the meter name; MeterRoot
		/// reads its MeterFolder.
		/// </summary>
		private ISettingsFileIO _settingsFileInteraction;
		/// <summary>
		/// Supplies the download request options, the exported file type and the translate manager
		/// that the G4 branch of Stream_Closed reads.
		/// </summary>
		private FileManagerModel _fileManagerModel;
		/// <summary>
		/// Pending downloads. Stream_Closed rebuilds it without the finished file, and the
		/// "FileMgrList" handler clears Downloading only when it is empty.
		/// </summary>
		private Queue<FileNode> _downloadsToDo = new Queue<FileNode>();
		/// <summary>
		/// Together with _newFileListChange, stops RefreshFileList from starting a second list
		/// fetch while one is still running.
		/// </summary>
		private bool _fileListTimerInProgress;
		private bool _newFileListChange;
		private bool _downloading;
		private AsyncLock _downloadGate = new AsyncLock();
		private INotifyingStream _downloadFileStream;
		private DeviceType _deviceType;
		/// <summary>
		/// Line break used between the parts of the logged exception text.
		/// </summary>
		private readonly string CR = CommonResources.CarriageReturn;

		#region events

		/// <summary>
		/// Raised when the file list is updated.
		/// Updated to include update if another command (for example, Delete Range) is
		/// performed on a file.
		/// </summary>
		public event EventHandler FileCountChanged;

		/// <summary>
		/// This event lets any subscribers know that all downloads are complete.
		/// </summary>
		public event EventHandler<int> DownloadsComplete;

		/// <summary>
		/// Event notification for when a file download is complete
		/// </summary>
		public event EventHandler<string> FileFinishedDownload;

		#endregion events

		#region Members

		/// <summary>
		/// FileListChanges property
		/// </summary>
		private JArray _fileListChanges;

		public JArray FileListChanges
		{
			set { this.SetProperty(ref this._fileListChanges, value); }
		}

		/// <summary>
		/// FileList property
		/// </summary>
		private JArray _fileList;

		/// <summary>
		/// Holds the cache entries not yet downloaded. "FileMgrClear" sets it to null and the
		/// "FileMgrList" handler sets it again.
		/// </summary>
		public JArray FileList
		{
			get => this._fileList;
			set { this.SetProperty(ref this._fileList, value); }
		}

		/// <summary>
		/// FileListCache property
		/// </summary>
		[JsonIgnore] private ConcurrentDictionary<string, FileNode> _fileListCache = new ConcurrentDictionary<string, FileNode>();

		/// <summary>
		/// Read-only view of the cache. Because the key is the file name, a name listed twice keeps
		/// a single entry.
		/// </summary>
		public IReadOnlyDictionary<string, FileNode> FileListCache => this._fileListCache;

		/// <summary>
		/// _downloadInProgress property
		/// </summary>
		private FileNode _downloadInProgress;

		public FileNode DownloadInProgress => this._downloadInProgress;

		/// <summary>
		/// Device folder file paths property
		/// </summary>
		private JObject _filePath;

		public JObject FilePath
		{
			set { this.SetProperty(ref this._filePath, value); }
		}

		/// <summary>
		/// LastUpdate property
		/// </summary>
		private JObject _lastUpdate;

		public JObject LastUpdate
		{
			set { this.SetProperty(ref this._lastUpdate, value); }
		}

		/// <summary>
		/// FileCount property
		/// </summary>
		private int _fileCount;

		/// <summary>
		/// UpdateFileCount sets this directly. UpdateFileCountChanged sets it only when the count
		/// differs and also raises the count events.
		/// </summary>
		public int FileCount
		{
			get => this._fileCount;
			set { this.SetProperty(ref this._fileCount, value); }
		}

		/// <summary>
		/// Each of the four export flags adds its own ExportFileTypes bit to the export mask built
		/// in Stream_Closed.
		/// </summary>
		private bool _exportXlsx;

		public bool ExportXlsx
		{
			set { this.SetProperty(ref this._exportXlsx, value, nameof(this.ExportXlsx)); }
		}

		private bool _exportJson;

		public bool ExportJson
		{
			set { this.SetProperty(ref this._exportJson, value, nameof(this.ExportJson)); }
		}

		private bool _exportCsv;

		public bool ExportCsv
		{
			set { this.SetProperty(ref this._exportCsv, value, nameof(this.ExportCsv)); }
		}

		private bool _exportSoundRecords;

		public bool ExportSoundRecords
		{
			set { this.SetProperty(ref this._exportSoundRecords, value, nameof(this.ExportSoundRecords)); }
		}

		private bool _openOnDownload;

		public bool OpenOnDownload
		{
			set { this.SetProperty(ref this._openOnDownload, value, nameof(this.OpenOnDownload)); }
		}

		private bool _fileOpInProgress;

		public bool FileOpInProgress
		{
			set { this.SetProperty(ref this._fileOpInProgress, value, nameof(this.FileOpInProgress)); }
		}

		private bool _enableSendToRecycleBin;

		public bool EnableSendToRecycleBin
		{
			set { this.SetProperty(ref this._enableSendToRecycleBin, value, nameof(this.EnableSendToRecycleBin)); }
		}

		private bool _useCmdLineFileNames;

		public bool UseCmdLineFileNames
		{
			set { this.SetProperty(ref this._useCmdLineFileNames, value, nameof(this.UseCmdLineFileNames)); }
		}

		private string _cmdLineFileNamePattern;

		public string CmdLineFileNamePattern
		{
			set { this.SetProperty(ref this._cmdLineFileNamePattern, value, nameof(this.CmdLineFileNamePattern)); }
		}

		private IDataStoreProvider _provider;
		private DirectoryInfo _metersRoot;

		/// <summary>
		/// Storage location of files downloaded from meters.  This is a directory
		/// into which a subdirectory is created for each meter type, the subdirectory
		/// created when a meter is attached and communication set up.
		/// </summary>
		public DirectoryInfo MetersRoot
		{
			get => this._metersRoot;

			private set => this.SetProperty(ref this._metersRoot, value, nameof(this.MetersRoot));
		}

		/// <summary>
		/// Its ExportScheme gives the CSV folder name that RemoveCSVFileFromWorksheetNamedFolder
		/// searches for.
		/// </summary>
		private IPersistenceManager _options;
		/// <summary>
		/// Used by DeleteOtherFiles in place of File.Delete when files are to go to the recycle
		/// bin.
		/// </summary>
		private IRecycleBin _recycleBin;

		/// <summary>
		/// The "FileMgrList" handler makes sure this directory exists and builds every FileNode
		/// under it.
		/// </summary>
		public DirectoryInfo MeterRoot => this._settingsFileInteraction.MeterFolder;

		private bool _addMeta;

		/// <summary>
		/// AddMeta, User, Location, JobDescription and Note are filled from the app settings by
		/// GetG4FileOptions.
		/// </summary>
		public bool AddMeta
		{
			set
			{
				this.SetProperty(ref this._addMeta, value, nameof(this.AddMeta));
			}
		}

		private string _user;

		public string User
		{
			set
			{
				this.SetProperty(ref this._user, value, nameof(this.User));
			}
		}

		private string _location;

		public string Location
		{
			set
			{
				this.SetProperty(ref this._location, value, nameof(this.Location));
			}
		}

		private string _jobDescription;

		public string JobDescription
		{
			set
			{
				this.SetProperty(ref this._jobDescription, value, nameof(this.JobDescription));
			}
		}

		private string _note;

		public string Note
		{
			set
			{
				this.SetProperty(ref this._note, value, nameof(this.Note));
			}
		}

		private TranslateManager _translateManager;

		public TranslateManager TranslateManager
		{
			set
			{
				this.SetProperty(ref this._translateManager, value, nameof(this.TranslateManager));
			}
		}

		/// <summary>
		/// Gives the connection key used in the constructor and the device port that CancelDownload
		/// falls back to.
		/// </summary>
		private readonly IHasFiles _target;

		[JsonIgnore]
		public IHasFiles Target => this._target;

		private bool _hasMeter;

		/// <summary>
		/// Cleared by the "FileMgrList" handler when it meets an already downloaded entry while no
		/// downloads are pending.
		/// </summary>
		public bool Downloading
		{
			get => this._downloading;

			private set => this.SetProperty(ref this._downloading, value);
		}

		public bool HasMeter
		{
			get => this._hasMeter;

			private set => this.SetProperty(ref this._hasMeter, value, nameof(this.HasMeter));
		}
		private DateTime _timeOfLastDownloadBlock;

		public DateTime LastDownloadBlockTime
		{
			get => this._timeOfLastDownloadBlock;

			private set => this.SetProperty(ref this._timeOfLastDownloadBlock, value);
		}

		/// <summary>
		/// Replaced by SendDownloadFinishedMsg before it posts a list request, and completed with
		/// an empty array when the "FileMgrList" handler finishes.
		/// </summary>
		private TaskCompletionSource<JArray> _tcs;
		private bool _keepCheckingStatus;
		private DownloadCause _lastCause;

		#endregion

		#region Constructors

		public FileManagerViewModel(IDataStoreProvider provider, IHasFiles target)
		{
			this._provider = provider;
			this._target = target;
			// A null target leaves MeterName null, because of the ?. operator.
			this._settingsFileInteraction = new SettingsFileIO { MeterName = target?.ConnectionKey };

			// The "Cancel" message goes to CancelDownload, which does its work on a background
			// task.
			when("Cancel", this.CancelDownload);
			// Clearing both the list and the cache makes the next "FileMgrList" treat every
			// reported file as new.
			when("FileMgrClear", tkn =>
			{
				this.FileList = null;
				this._fileListCache.Clear();
				return Task.FromResult(new JObject(new JProperty("success", true)));
			});
			this.whenGetFileCountChanged();
		}

		#endregion Constructors

		#region Methods

		/// <summary>
		/// This is async void, so callers cannot await it. Any exception is logged here and never
		/// reaches the caller. File.Create overwrites an existing file, and ASCII encoding turns
		/// each non-ASCII character of the JSON into '?'.
		/// </summary>
		public static async void CreateMetaFile(string metaFilePathName, FileGeneralInfoClass fileGeneralInfo)
		{
			try
			{
				using (var fs = File.Create(metaFilePathName))
				{
					var metaString = JsonConvert.SerializeObject(fileGeneralInfo);
					var metaBytes = Encoding.ASCII.GetBytes(metaString);
					await fs.WriteAsync(metaBytes, 0, metaBytes.Length).ConfigureAwait(false);
				}
			}
			catch (Exception ex)
			{
				var CR = CommonResources.CarriageReturn;
				LogHost.Default.Error($"Unhandled exception in {nameof(FileManagerViewModel)}.{nameof(CreateMetaFile)}: ({ex.GetType().Name}):" +
					$"{CR}{ex.Message}{CR}{ex.StackTrace}");
			}
		}

		public void UpdateFileCount(int fileCount)
		{
			this.FileCount = fileCount;
		}

		public void UpdateFileOp(bool fileOp)
		{
			this.FileOpInProgress = fileOp;
		}

		/// <summary>
		/// A call made while a fetch is running only sets _newFileListChange. That flag goes back
		/// to false when the running fetch finishes, together with the in-progress flag.
		/// </summary>
		private async void RefreshFileList()
		{
			if (!this._fileListTimerInProgress)
			{
				this._fileListTimerInProgress = true;
				await this.getFileList(null).ConfigureAwait(false);
				this._fileListTimerInProgress = false;
				this._newFileListChange = false;
			}
			else
			{
				this._newFileListChange = true;
			}
		}

		public void GetExportCheckboxesStates()
		{
		}

		/// <summary>
		/// Goes through the setters so that each copied setting raises its change notification.
		/// </summary>
		public void GetG4FileOptions()
		{
			this.AddMeta = GlobalSettings.AppSettings.AddMetaToG4File;
			this.User = GlobalSettings.AppSettings.UserName;
			this.Location = GlobalSettings.AppSettings.UserLocation;
			this.JobDescription = GlobalSettings.AppSettings.Job;
			this.Note = GlobalSettings.AppSettings.Note;
		}

		/// <summary>
		/// Where we go when a download stream from a Spartan meter is closed.  The
		/// downloaded file is converted according to its type.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Stream_Closed(object sender, FileEventArgs e)
		{
			// The sender must be an INotifyingStream, because its CurrentFilePathName is the
			// converted file.
			var stream = (INotifyingStream)sender;
			var file = e.CompletedFile;
			// Builds a new queue in the same order, leaving out every entry whose Id matches the
			// finished file.
			this._downloadsToDo = new Queue<FileNode>(this._downloadsToDo.Where(f => f.Id != file.Id));
			file.ConvertingG4 = true;
			// The type test is a case-insensitive substring match, so SPL is checked before SPP.
			if (file.Type.ContainsIgnoreCase("SPL"))
			{
				// Activity
				var result = new SpartanConverter().ConvertActivityFile(stream.CurrentFilePathName);
				if (result.ExtractFailed == false)
				{
					var splited = result.ActivityList;
					// Activities are only split when there are two or more. The base path drops
					// the last four characters, so "X\A001.SPL" becomes "X\A001".
					if (splited.Count > 1)
					{
						Task.Factory.StartNew(async () =>
						{
							await this.invoke(new MessagePayload(this, "DoSplitActivity",
								new Dictionary<object, object>
								{
									{"SplitLists", result.ActivityList},
									{"FilePathName", file.FullPathName.Substring(0,file.FullPathName.Length-4)}
								})).ConfigureAwait(false);
						});
					}
					// After a successful extraction the downloaded file is deleted, whether or not
					// it was split.
					File.Delete(e.CompletedFile.FullPathName);
				}
				else
				{
					LogHost.Default.Info("Activity Splitting Extraction Failed");
				}
			}
			else if (file.Type.ContainsIgnoreCase("SPP"))
			{
				// The conversion message is not awaited, so the flag below is reset straight away.
				_ = this.invoke(new MessagePayload(this, "SPPConversion", file));
				file.ConvertingG4 = false;
			}
			else // if it's only a memory dump, pass    JSON is the normal file type being converted
				if (!e.CompletedFile.FileName.ContainsIgnoreCase("mem"))
			{
				Task.Factory.StartNew(async () =>
				{
					try
					{
						var g4Format = new SpartanG4();
						ISpartanConverter spartanConverter = new SpartanConverter(g4Format);
						var g4FileInfo = new FileInfo(stream.CurrentFilePathName);
						// When the "generalinfo" option is missing or has another type, serial
						// stays 0 and launchTime stays at default.
						this._fileManagerModel.DownloadRequestOptions.TryGetValue("generalinfo", out var generalInfo);
						// A null or non-numeric meterNumber leaves serial at 0.
						int.TryParse((generalInfo as FileGeneralInfoClass)?.meterNumber, out var serial);
						var launchTime = (generalInfo as FileGeneralInfoClass)?.Date ?? default;

						// The serial is cast to a single character and upper-cased; for example,
						// 97 becomes 'a' and then "A".
						var records = spartanConverter.ConvertSpartanData(g4FileInfo, file.IsLogFile, file.Model ?? this.ConnectionDescriptor?.DevModel, false, DownloadCause.None,
							$"{((char)serial).ToString().ToUpper()}", launchTime);
						// The records read go to the open project, whose newest is opened.
						await this.invoke(new MessagePayload(this, Messages.OpenDataFileSuccess, records)).ConfigureAwait(false);
						// Each flag that is set adds its bit. With JSON and CSV set, the mask is
						// JSON|CSV.
						var exportTypes = FileManagerModel.ExportFileTypes.None;
						exportTypes |= this._exportJson ? FileManagerModel.ExportFileTypes.JSON : FileManagerModel.ExportFileTypes.None;
						exportTypes |= this._exportXlsx ? FileManagerModel.ExportFileTypes.XLSX : FileManagerModel.ExportFileTypes.None;
						exportTypes |= this._exportCsv ? FileManagerModel.ExportFileTypes.CSV : FileManagerModel.ExportFileTypes.None;
						exportTypes |= this._exportSoundRecords ? FileManagerModel.ExportFileTypes.Audio : FileManagerModel.ExportFileTypes.None;

						// Whether to export at all comes from the model's ExportedFileType, not
						// from the mask built above.
						var doExport = this._fileManagerModel.ExportedFileType != FileManagerModel.ExportFileTypes.None;
						var runningG4 = VMLocator.G4Manager.HasInstances;
						this.ConvertingG4.Set(true);
						await g4Format.ExportToFileAsync(exportTypes, true, this._fileManagerModel.TranslateManager?.ActiveLanguage.Strings, runningG4, launchTime, serial, doExport, g4FileInfo);
					}
					catch (Exception ex)
					{
						LogHost.Default.Error($"Unhandled exception in {nameof(FileManagerViewModel)}.{nameof(this.Stream_Closed)}{CR}{ex.GetType().Name}:{CR}{ex.Message}{CR}{ex.StackTrace}");
					}
				});
			}

			// This runs on the calling thread, before the G4 task started above has finished.
			file.ConvertingG4 = false;
		}

		/// <summary>
		/// The new _tcs is created before the list request is posted, so that the "FileMgrList"
		/// handler completes this new source and not an earlier one.
		/// </summary>
		private void SendDownloadFinishedMsg(FileNode node)
		{
			this.invokePost(new MessagePayload(this, "DownloadFinished", node));
			this._tcs = new TaskCompletionSource<JArray>();
			this.invokePost(new MessagePayload(this, "FileMgrList", default(JToken))).ConfigureAwait(false);
		}

		/// <summary>
		/// Finds the cache entry by a linear scan on FileName, copies the stream's state and the
		/// chunk and total byte counts onto it, then posts the progress.
		/// </summary>
		private void Stream_Written(object sender, FileWriteEventArgs e)
		{
			var stream = (INotifyingStream)sender;

			var file = this._fileListCache.FirstOrDefault(f => f.Value.FileName == e.FileName);

			var fileNode = file.Value;

			fileNode.WriteTime = stream.WriteTime;
			fileNode.ByteCount = stream.ByteCount;
			fileNode.Downloading = stream.Downloading;
			fileNode.Writing = stream.Writing;
			fileNode.ChunkBytesWritten = e.Count;
			fileNode.TotalBytesReceived = e.Written;

			this.invokePost(new MessagePayload(this, "FileMgrDownloadProgress", new
			{
				fileName = fileNode.FileName,
				targetFileBytes = fileNode.TotalBytesReceived,
				chunkBytesWritten = fileNode.ChunkBytesWritten
			}));
		}

		/// <summary>
		/// This function removes the SPL and SST file type CSV files from the named
		/// worksheet CSV folder.
		/// </summary>
		/// <param name="fullPath"></param>
		/// <param name="fileSuffix"></param>
		/// <param name="sendToRecycleBin"></param>
		private void RemoveCSVFileFromWorksheetNamedFolder(string fullPath, string fileSuffix, bool sendToRecycleBin)
		{
			// Drops four characters, the length of a dot and a three-letter extension;
			// worksheetName drops fifteen more.
			var fileNoExt = fullPath.NarrowTo(fullPath.Length - 4);
			var worksheetName = fileNoExt.NarrowTo(fileNoExt.Length - 15);
			var csvFolderName = this._options.ExportScheme.CsvFolderName();
			var parentDir = Directory.GetParent(fullPath);
			// Takes the first subfolder whose name contains both the worksheet name and the CSV
			// folder name. When there is none, nothing is deleted.
			var subDirName = parentDir.GetDirectories()
				.Where(f => f.Name.Contains(worksheetName))
				.Where(f => f.Name.Contains(csvFolderName))
				.Select(f => f.Name).FirstOrDefault();
			if (subDirName is {})
			{
				// The last three characters name the CSV files. If they are "007", the loop looks
				// for 007_001.CSV, 007_002.CSV and 007_003.CSV.
				var fileToDelete = fileNoExt.Substring(fileNoExt.Length - 3);
				// Runs on a background task, so this method returns before any file is deleted.
				Task.Factory.StartNew(async () =>
				{
					for (int i = 0; i < 3; i++)
					{
						var indexFileName = fileToDelete + "_" + (i + 1).ToString("000");
						var indexFileNameCsv = indexFileName + ".CSV";
						var filePath = Path.Combine(parentDir.FullName, subDirName);
						var fileExists = false;
						foreach (var csvFile in new DirectoryInfo(filePath).GetFiles())
						{
							if (csvFile.FullName.Contains(indexFileNameCsv))
							{
								fileExists = true;
								break;
							}
						}

						if (fileExists)
						{
							// On a match, every file in the CSV folder is deleted, not only the
							// matched one.
							this.DeleteOtherFiles(filePath, sendToRecycleBin);
						}
					}
				});
			}
		}

		/// <summary>
		/// The token argument is not read. The work runs on a background task, so the call returns
		/// at once.
		/// </summary>
		public void CancelDownload(string token)
		{
			Task.Factory.StartNew(async () =>
			{
				// The first G4 connection is used when it is connected. Otherwise the target's
				// device port is cancelled, checked again, and a fresh file list is requested.
				var sensor = VMLocator.G4ConnectionManager.FirstOrDefault();

				if (sensor?.IsConnected ?? false)
				{
					DeviceNeutralCommands.CancelG4Download(sensor);
				}
				else
				{
					if (this.Target.TargetDevicePort.Connected)
					{
						DeviceNeutralCommands.CancelG4Download(this.Target.TargetDevicePort);
						await VMLocator.MeterVM.VerifyTargetPort();
						await this.invoke(new MessagePayload(this, "FileMgrList", default(JToken))).ConfigureAwait(false);
					}
				}
			});
		}

		/// <summary>
		/// Handles file manager messages: updates the file list from the device,
		/// starts requested downloads and cleans up the device folder when its
		/// CSV folder is opened.
		/// </summary>
		/// <param name="notificationMessage"></param>
		private async void ProcessMessage(MessagePayload notificationMessage)
		{
			switch (notificationMessage.MessageName)
			{
				case "FileMgrList":
					{
						// Target must be a JObject whose "list" entry is a JArray, or these casts
						// throw.
						var js = (JObject)notificationMessage.Target;
						var rawList = (JArray)js["list"];
						var dataStore = notificationMessage.Payload.Get<IDataStore>("DataStore");
						this.MeterRoot.EnsureDirectory();
						this._fileList = new JArray();
						// Entries that are not Valid are dropped, and the rest are put in order
						// from newest to oldest.
						var fileList = rawList.Select(jToken => new FileNode(jToken, this.MeterRoot)).Where(node => node.Valid).OrderByDescending(node => node.DateTime);
						var newFileList = new JArray();

						foreach (var f in fileList)
						{
							// A new name is added to the cache. For a known name, a stored
							// DownloadStatus is carried onto the fresh node, and an entry already
							// downloaded is kept as it is.
							this._fileListCache.AddOrUpdate(f.FileName, (key) =>
								{
									newFileList.Add(f.FileObject);
									return f;
								},
								(key, value) =>
								{
									if (value.DownloadStatus != null)
									{
										f.DownloadStatus = value.DownloadStatus;
									}
									// Don't do anything, leave downloaded file nodes alone
									if (value.Downloaded == false)
									{
										this._fileListCache[key] = f;
										newFileList.Add(f.FileObject);
									}
									else
									{
										if (this._downloadsToDo.Count == 0)
										{
											this.Downloading = false;
										}
									}
									return value;
								});
						}

						// Get only the non-downloaded records (ish)
						var notDownloaded = new JArray(this._fileListCache.Where(c => c.Value.Downloaded == false).Select(c => c.Value));
						this.FileList = notDownloaded;

						// The device path comes from the message's data store when one is given,
						// and otherwise from the settings' meter path.
						if (dataStore != null)
						{
							await this._provider.HandleDownloadedFileListAsync(null, dataStore.DevicePath, this);
						}
						else
						{
							await this._provider.HandleDownloadedFileListAsync(null, VMLocator.SettingsFileIO.MeterPath, this);
						}

						// This completes the waiter set up by SendDownloadFinishedMsg; a source
						// already completed by an earlier list is left as it is.
						this._tcs?.TrySetResult(new JArray());
						break;
					}

				case "FileMgrDownloadtoService":
					{
						var fileNames = (JArray)notificationMessage.Target;
						// The download is started on its own task and not awaited, so message
						// handling goes on straight away.
						Task.Factory.StartNew(async () => await this.HandleFileListDownload(fileNames, notificationMessage.Payload.Get<string>("Token")));
						break;
					}

				case "OpenDeviceCsv":
					{
						var deviceFolder = default(DirectoryInfo);
						var dataStore = notificationMessage.Payload.Get<IDataStore>("DataStore");

						if (dataStore?.DevicePath != null)
						{
							deviceFolder = new DirectoryInfo(dataStore.DevicePath);
						}

						// if activated from Conversion form
						if (deviceFolder == null && VMLocator.SettingsFileIO.SettingsFile.BaseFolder != null)
						{
							deviceFolder = VMLocator.SettingsFileIO.MeterFolder;
						}

						if (deviceFolder != null && GlobalSettings.AppSettings.DeleteFilesAfterOpenCsvFolder)
						{
							// Inside this branch the setting is already true, so the choice comes
							// from ConversionVM.SendToRecycleBin.
							var deleteFilesOption = GlobalSettings.AppSettings.DeleteFilesAfterOpenCsvFolder ? VMLocator.ConversionVM.SendToRecycleBin : false;

							this.DeleteOtherFiles(deviceFolder.FullName, deleteFilesOption);
						}
						break;
					}

				default:
					break;
			}
		}

		private void UpdateFileCountChanged(int count)
		{
			// Nothing is raised for an unchanged count. Going from 5 to 5 does nothing, while 5 to
			// 7 sets the count and raises both notifications.
			if (this._fileCount != count)
			{
				this.FileCount = count;
				this.RaisePropertyCountChanged();
				OnEventRaised(this.FileCountChanged);
			}
		}

		/// <summary>
		/// Only deletes files directly in path; subfolders and their contents are left alone.
		/// </summary>
		private void DeleteOtherFiles(string path, bool sendToRecycleBin)
		{
			foreach (var file in Directory.GetFiles(path))
			{
				if (sendToRecycleBin)
				{
					this._recycleBin.Delete(file);
				}
				else
				{
					File.Delete(file);
				}
			}
		}

		private void SetHasMeter(bool hasMeter)
		{
			// HasMeter is only set when the value actually changes.
			if (this._hasMeter != hasMeter)
			{
				this.HasMeter = hasMeter;
			}
		}

		#endregion Methods
	}
}
