/*
 * Backs a panel of collection tabs that hold projects and meters. Moves, renames, hides, forgets
 * and sorts these items, writes each change to the data store and to the known-meter source, and
 * then refreshes the tab lists. Dialogs are shown through IoC.UserDialog on the main thread, and
 * the ReactiveUI interactions turn their results into yes/no answers. _tabHeaderList and
 * _projectList are kept paired by position. A move or rename sets _needBackupTabHeaderList so that
 * BackupTabHeaderList later copies tab names back into the project entries. The constructor
 * subscribes to connection, options and download events, and Dispose removes those handlers again.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Views;
using BrireTo.SDK.LorvaDex;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Extensions;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.MVVM;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.BraviRa;
using BrireTo.SDK.BraviRa.Interface;
using BrireTo.SDK.BraviRa.Models;
using BrireTo.SDK.BraviRa.Utilities;
using BrireTo.SDK.LDDialogServiceStd;
using BrireTo.SDK.LDDialogServiceStd.Core;
using BrireTo.SDK.LDDialogServiceStd.ViewModels;
using BrireTo.SDK.ObviRa.Interface;
using BrireTo.SDK.ObviRa.Models;
using BrireTo.SDK.VelveDor.Base;
using BrireTo.SDK.VelveDor.Interface;
using BrireTo.SDK.VelveDor.Utilities;
using BrireTo.SDK.VelveDor.ViewModels.Dialogs;
using Newtonsoft.Json.Linq;
using ReactiveUI;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using AsyncLock = NeoSmart.AsyncLock.AsyncLock;


namespace BrireTo.SDK.VelveDor.ViewModels
{
	using LDStrings = global::LDStrings.Resources;

	public partial class DevicePanelViewModel
		: ReactiveObservableBase, IDeviceContainer, IShowMessage
	{
		private readonly Task _initialization;
		public Task Initialization => _initialization;

		private FileManagerModel _fileManagerModel;
		public FileManagerModel fileManagerModel
		{
			get => _fileManagerModel;
			set
			{
				_fileManagerModel = value;
			}
		}

		private bool _isDisposed;

		private ObservableCollection<CollectionTabViewModel> _tabHeaderList;
		/// <summary>
		/// Holds the meter view models that download progress, GetListOfSelectedMeters,
		/// HideMeter(int) and the initial MeterViewContext pick all read from.
		/// RemoveFromTabHeaderList removes a meter from this list and also from every tab's
		/// MeterList.
		/// </summary>
		private ObservableCollection<ITabViewModel> _flatTabHeaderList;
		/// <summary>
		/// Source list for the unhide dialog. A meter leaves this list once it is unhidden or
		/// forgotten there.
		/// </summary>
		private ObservableCollection<KnownMeterEntry> _copyOfHiddenMeterList;
		private IList<UpdateMeter> _updatingMeters;
		private IList<int> _excludeOnUpdateComplete;
		private bool _scrollArrowsVisible;
		private ObservableObject _meterViewContext;
		private ITabViewModel _selectedDevice;
		private bool _isBusy;
		private int _statusInterval;
		private bool _isMultiSelectColumnVisible;
		private MeterType _multiSelectMeterType;
		private MultiSelectEvent _multiSelectEvent;
		private int _multiSelectSelectedMeterId;
		private string _multiSelectSelectedMeterKey;
		private IMeterViewModel _multiSelectSelectedMeterVm;
		private string _multiSelectFirmwareFile;
		private string _multiSelectCurrentFirmwareVersion;
		private string _multiSelectPreparedFirmwareFile;
		private bool _isMultiSelectPreparedFileReady;
		private ExtractedFiles _multiSelectExtractedFiles;
		private bool _isMultiSelectExtractedFilesReady;
		private IList<string> _zipArchiveFileList;
		private ExtractedFiles _zipArchiveExtractedFiles;
		private bool _isStatusUpdateAllowed;
		private bool _dfuModeUpdateInProgress;
		private bool _isAnyMeterUpdateInProgress;
		private UpdateKind _updateKind;
		private IPersistenceManager _options;
		private readonly IDataStoreProvider _dataStoreProvider;
		private readonly IPortProvider _portProvider;

		private DownloadEvent _autoDownloadDefault;
		#region Props
		public IPersistenceManager Options => _options;
		public IDataStoreProvider DataStoreProvider => _dataStoreProvider;
		/// <summary>
		/// Like most setters in this class, this raises PropertyChanged only when the value
		/// actually differs, so bindings are not refreshed when the same value is assigned again.
		/// </summary>
		public DownloadEvent AutoDownloadDefault
		{
			set
			{
				if (_autoDownloadDefault != value)
				{
					_autoDownloadDefault = value;
					OnPropertyChanged();
				}
			}
		}
		#endregion

		#region Private Members
		private ILdEnvironment _ldEnvironment;
		public ILdEnvironment LDEnvironment
		{
			get => _ldEnvironment;
			private set => SetProperty(ref _ldEnvironment, value);
		}

		private object _syncLock;
		public object SyncLock
		{
			get => _syncLock;
			private set => SetProperty(ref _syncLock, value);
		}

		private INavigationService _navigationService;
		public INavigationService NavigationService
		{
			set
			{
				if (_navigationService != value)
				{
					_navigationService = value;
					// Don't fire an event for this.
				}
			}
		}
		/// <summary>
		/// Taken from the IoC container in the constructor rather than passed in like the other
		/// services.
		/// </summary>
		public IUpdateManagerFactory UpdaterFactory { get; }


		// This collection maintains the meters with unsaved changes to be saved all together
		//		  at a later time.
		private List<IMeterViewModel> _changeList;
		public List<IMeterViewModel> ChangeList
		{
			set
			{
				_changeList = value;
			}
		}

		private string _lastDfuFilePath;
		public string LastDfuFilePath
		{
			set
			{
				if (_lastDfuFilePath != value)
				{
					_lastDfuFilePath = value;
					OnPropertyChanged();
				}
			}
		}
		
		private MeterType _dfuMeterType;
		public MeterType DfuMeterType
		{
			get => _dfuMeterType;
			set
			{
				if (_dfuMeterType != value)
				{
					_dfuMeterType = value;
					OnPropertyChanged();
				}
			}
		}
		
		private bool _isWindowsOS;
		public bool IsWindowsOS
		{
			set
			{
				if (_isWindowsOS != value)
				{
					_isWindowsOS = value;
					// We don't fire an event for this yet, because we aren't updating the UI
					// properties for this.
				}
			}
		}

		//
		// This is a flat list of connection entries that will contain all entries that we discover.  
		// It's a flat list because ANY meter has the potential to be MANY places
		// in the hierarchy simultaneously.
		//
		private KnownMeterReader _deviceSource;
		public KnownMeterReader DeviceSource
		{
			set
			{
				if (_deviceSource != value)
				{
					_deviceSource = value;
					OnPropertyChanged();
				}
			}
		}

		private IDataStore _projectSource;
		/// <summary>
		/// The constructor sets this to persistenceManager.Provider.DataStore and commits it at
		/// once. The unhide command later writes its data file through it.
		/// </summary>
		public IDataStore ProjectSource
		{
			set
			{
				if (_projectSource != value)
				{
					_projectSource = value;
					OnPropertyChanged();
				}

			}
		}

		// This VM dictionary members will be bound to the Comparison view
		// We do not need Observable           
		private ConcurrentDictionary<int, IMeterViewModel> _viewModelDictionary;
		/// <summary>
		/// Keyed by meter Id. RenameDevice acts only on Ids present here, and the hide, forget and
		/// CleanUpVmEntity paths remove an entry by that Id.
		/// </summary>
		public ConcurrentDictionary<int, IMeterViewModel> ViewModelDictionary
		{
			set
			{
				// A reference to the master VM list
				if (_viewModelDictionary != value)
				{
					_viewModelDictionary = value;
					OnPropertyChanged();
				}
			}
		}

		private IAutomatedDownloadManager _downloadManager;
		/// <summary>
		/// The constructor subscribes DownloadProgress on whatever this holds right after setting
		/// it. Assigning a different manager later does not move that subscription, and Dispose
		/// unsubscribes only from the manager current at that time.
		/// </summary>
		public IAutomatedDownloadManager DownloadManager
		{
			set
			{
				if (_downloadManager != value)
				{
					_downloadManager = value;
					OnPropertyChanged();
				}
			}
		}

		//
		// This is for referencing the log file.
		//
		private LogType _logFile;
		public LogType LogFile
		{
			set
			{
				if (_logFile != value)
				{
					_logFile = value;
					OnPropertyChanged();
				}
			}

		}
		#endregion // private props

		private CompositeDisposable _disposables;
		private IConnectionService _connectionService;
		private IModelFactory _modelFactory;
		private readonly IOwnMeterCollection _meterCollection;
		private readonly ILogProvider _logProvider;
		private readonly IRemoteResourceCache _remoteResourceCache;
		private readonly IDispatcherHelper _dispatcherHelper;
		private readonly ISpartanConnectedDeviceHelper _spartanConnectedDeviceHelper;
		private readonly ICommonUtilities _commonUtilities;


		/// <summary>
		/// Replaced by a fresh dialog view model each time the push-settings command runs.
		/// </summary>
		PushSettingsDialogViewModel _pushSettingsToAllDlgVM;

		/// <summary>
		/// Project entries in display order. MoveProjectEntry writes an entry's stored Index from
		/// its position here, and new projects take Count as their Index.
		/// </summary>
		private List<ProjectEntry> _projectList;
		/// <summary>
		/// Set by MoveProjectEntry, MoveTabItemTo and UpdateProjectList, and nothing here clears
		/// it. Once set, every later BackupTabHeaderList call copies the names again.
		/// </summary>
		private bool _needBackupTabHeaderList;
		private Dictionary<int, IMeterViewModel> _oldVMs;
		/// <summary>
		/// Holds the result of PerformFinalSetupSteps, which the constructor calls after every
		/// command and interaction exists.
		/// </summary>
		private bool _isActivated;

		#region commands
		private RelayCommand<ProjectTabViewModel> _removeProjectCommand;
		private RelayCommand<CollectionTabViewModel> _hideInactive;
		private RelayCommand<CollectionTabViewModel> _showAllCommand;
		private RelayCommand<CollectionTabViewModel> _sortAscendingCommand;
		private RelayCommand<CollectionTabViewModel> _sortDescendingCommand;
		private RelayCommand<CollectionTabViewModel> _addNewMeterDlgCommand;
		private RelayCommand<MeterViewModelBase> _modifyMeterConnectionDlgCommand;
		private RelayCommand<CollectionTabViewModel> _addNewProjectDlgCommand;
		private RelayCommand _unhideMeterDlgCommand;
		private RelayCommand<object> _renameCommand;
		private RelayCommand<bool> _textBoxLostFocusCommand;
		private RelayCommand<string> _textBoxLostFocusCommandMobile;
		private RelayCommand<TabViewModelBase> _toggleAutoDownloadCommand;
		private RelayCommand<MeterViewModelBase> _hideMeterCommand;
		private RelayCommand<MeterViewModelBase> _forgetMeterCommand;
		private RelayCommand<MeterViewModelBase> _pushSettingsCommand;

		/// <summary>
		/// Always executable. It starts RefreshMetersAsync without awaiting it, so the command
		/// returns before the refresh ends.
		/// </summary>
		public RelayCommand RefreshCommand { get; private set; }
		public RelayCommand<ProjectTabViewModel> RemoveProjectCommand => _removeProjectCommand;
		public RelayCommand<CollectionTabViewModel> HideInactive => _hideInactive;
		/// <summary>
		/// The null guard lets HideInactive and ShowAll share one helper, whether they apply to one
		/// tab or to each tab in turn.
		/// </summary>
		private static void SetHideInactive(CollectionTabViewModel vm, bool val)
		{
			if (vm != null)
			{
				vm.HideInactive = val;
			}
		}
		public RelayCommand<CollectionTabViewModel> ShowAll => _showAllCommand;
		public RelayCommand<CollectionTabViewModel> SortAscendingCommand => _sortAscendingCommand;
		public RelayCommand<CollectionTabViewModel> SortDescendingCommand => _sortDescendingCommand;

		public RelayCommand<CollectionTabViewModel> AddNewMeterDlgCommand => _addNewMeterDlgCommand;
		public RelayCommand<MeterViewModelBase> ModifyMeterConnectionDlgCommand => _modifyMeterConnectionDlgCommand;

		public RelayCommand<CollectionTabViewModel> AddNewProjectDlgCommand => _addNewProjectDlgCommand;

		public RelayCommand UnhideMeterDlgCommand => _unhideMeterDlgCommand;

		public RelayCommand<object> RenameCommand => _renameCommand;
		public RelayCommand<bool> TextBoxLostFocusCommand => _textBoxLostFocusCommand;
		public RelayCommand<string> TextBoxLostFocusCommandMobile => _textBoxLostFocusCommandMobile;
		public RelayCommand<TabViewModelBase> ToggleAutoDownloadCommand => _toggleAutoDownloadCommand;

		public RelayCommand<MeterViewModelBase> HideMeterCommand => _hideMeterCommand;
		public RelayCommand<MeterViewModelBase> ForgetMeterCommand => _forgetMeterCommand;
		public RelayCommand<MeterViewModelBase> PushSettingsCommand => _pushSettingsCommand;
		#endregion

		#region Reactive UI Variables & Commands
		private AsyncLock _lock;
		/// <summary>
		/// Built at the end of the constructor with the value _canTriggerDfuScan holds then. A
		/// value set through CanTriggerDfuScan afterwards does not reach the command.
		/// </summary>
		public ReactiveCommand<Unit, Unit> TriggerDfuScanCommand;
		public ReactiveCommand<string, ExtractedFiles> GetFilesFromZipArchiveCommand;
		/// <summary>
		/// The tuple's first item is the server file set and its second is passed through
		/// unchanged. The lookup always uses Scope.Local.
		/// </summary>
		public ReactiveCommand<(ExtractedFiles serverFiles, string x), ExtractedFiles> GetUpdateFileCommand;
		/// <summary>
		/// Each of these five interactions gets exactly one handler in the constructor. That
		/// handler shows a message dialog on the main thread and turns its DialogResult into the
		/// bool output.
		/// </summary>
		private Interaction<string, bool> _confirmUpdateDirection;
		private Interaction<string, bool> _confirmUpdateStopsMeter;
		private Interaction<string, bool> _confirmAgencyUpdate;
		private Interaction<string, bool> _confirmUpdateDfuMeter;
		private Interaction<string, bool> _displayMessageNoResponse;
		#endregion

		#region Properties
		public bool IsDisposed
		{
			set
			{
				if (_isDisposed != value)
				{
					_isDisposed = value;
					OnPropertyChanged();
				}
			}
		}
		public ObservableCollection<CollectionTabViewModel> TabHeaderList
		{
			get => _tabHeaderList;
			set
			{
				if (_tabHeaderList != value)
				{
					_tabHeaderList = value;
					OnPropertyChanged();
				}
			}
		}

		public ObservableCollection<ITabViewModel> FlatTabHeaderList
		{
			get => _flatTabHeaderList;
			set
			{
				if (_flatTabHeaderList != value)
				{
					_flatTabHeaderList = value;
					OnPropertyChanged();
				}
			}
		}

		public ObservableCollection<KnownMeterEntry> CopyOfHiddenMeterList
		{
			set
			{
				if (_copyOfHiddenMeterList != value)
				{
					_copyOfHiddenMeterList = value;
					OnPropertyChanged();
				}
			}
		}

		public IList<UpdateMeter> UpdatingMeters
		{
			set
			{
				if (_updatingMeters != value)
				{
					_updatingMeters = value;
					OnPropertyChanged();
				}
			}
		}

		public IList<int> ExcludeOnUpdateComplete
		{
			set
			{
				if (_excludeOnUpdateComplete != value)
				{
					_excludeOnUpdateComplete = value;
					OnPropertyChanged();
				}
			}
		}

		// keeps checking for whether the scroll arrows should be visible or not
		public bool ScrollArrowsVisible
		{
			set
			{
				if (_scrollArrowsVisible != value)
				{
					_scrollArrowsVisible = value;
					OnPropertyChanged();
				}
			}
		}

		// On selecting a Tab Meter, the below content will be bind with the selected meter view model
		public ObservableObject MeterViewContext
		{
			set
			{
				if (_meterViewContext != value)
				{
					_meterViewContext = value;
					OnPropertyChanged();
				}
			}
		}

		public ITabViewModel SelectedDevice
		{
			get => _selectedDevice;
			set
			{
				if (_selectedDevice != value)
				{
					_selectedDevice = value;
					OnPropertyChanged();
				}
			}
		}

		public bool IsBusy
		{
			set
			{
				if (_isBusy != value)
				{
					_isBusy = value;
					OnPropertyChanged();
				}
			}
		}

		public int StatusInterval
		{
			set
			{
				if (_statusInterval != value)
				{
					_statusInterval = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Indicates whether or the MultiSelect column is visible and parts of the UI should be bound to
		/// MultiSelect properties.
		/// </summary>
		public bool IsMultiSelectColumnVisible
		{
			set
			{
				// The MultiSelect properties use SetProperty rather than the manual
				// compare-and-notify pattern used elsewhere. RestoreMultiSelectDefaults resets
				// them as a group.
				SetProperty(ref _isMultiSelectColumnVisible, value);
			}
		}
		/// <summary>
		/// Indicates what MeterType are we dealing with in MultiSelect mode.
		/// </summary>
		public MeterType MultiSelectMeterType
		{
			set
			{
				SetProperty(ref _multiSelectMeterType, value);
			}
		}

		/// <summary>
		/// Indicates what the current event that's being processed in MultiSelect mode is.
		/// </summary>
		public MultiSelectEvent MultiSelectEvent
		{
			set
			{
				SetProperty(ref _multiSelectEvent, value);
			}
		}

		/// <summary>
		/// Indicates what the currently selected meter id is for the event
		/// that's being processed in MultiSelect mode.
		/// </summary>
		public int MultiSelectSelectedMeterId
		{
			set
			{
				SetProperty(ref _multiSelectSelectedMeterId, value);
			}
		}

		/// <summary>
		/// Indicates what the currently selected meter key is for the event
		/// that's being processed in MultiSelect mode.
		/// </summary>
		public string MultiSelectSelectedMeterKey
		{
			set
			{
				SetProperty(ref _multiSelectSelectedMeterKey, value);
			}
		}

		public IMeterViewModel MultiSelectSelectedMeterVm
		{
			set
			{
				SetProperty(ref _multiSelectSelectedMeterVm, value);
			}
		}

		public string MultiSelectFirmwareFile
		{
			set
			{
				SetProperty(ref _multiSelectFirmwareFile, value);
			}
		}

		public string MultiSelectCurrentFirmwareVersion
		{
			set
			{
				SetProperty(ref _multiSelectCurrentFirmwareVersion, value);
			}
		}

		public string MultiSelectPreparedFirmwareFile
		{
			set
			{
				SetProperty(ref _multiSelectPreparedFirmwareFile, value);
			}
		}

		public bool IsMultiSelectPreparedFileReady
		{
			set
			{
				SetProperty(ref _isMultiSelectPreparedFileReady, value);
			}
		}

		public ExtractedFiles MultiSelectExtractedFiles
		{
			set
			{
				SetProperty(ref _multiSelectExtractedFiles, value);
			}
		}

		public bool IsMultiSelectExtractedFilesReady
		{
			set
			{
				SetProperty(ref _isMultiSelectExtractedFilesReady, value);
			}
		}

		/// <summary>
		/// This is now the *ONLY* place the Zip Archive file list for both 730 and 830 will be stored.
		/// If there are any serial number requirements to match between the .ini file and the meter,
		/// it will be checked for after the fact, until it is known that all of the files within the archive
		/// can be codified.
		/// </summary>
		public IList<string> ZipArchiveFileList
		{
			get => _zipArchiveFileList;
			set
			{
				SetProperty(ref _zipArchiveFileList, value);
			}
		}

		public ExtractedFiles ZipArchiveExtractedFiles
		{
			get => _zipArchiveExtractedFiles;
			set
			{
				SetProperty(ref _zipArchiveExtractedFiles, value);
			}
		}

		public bool IsStatusUpdateAllowed
		{
			set
			{
				if (_isStatusUpdateAllowed != value)
				{
					_isStatusUpdateAllowed = value;
					OnPropertyChanged();
				}
			}
		}

		public bool DfuModeUpdateInProgress
		{
			set
			{
				if (_dfuModeUpdateInProgress != value)
				{
					_dfuModeUpdateInProgress = value;
					OnPropertyChanged();
				}
			}
		}

		public bool IsAnyMeterUpdateInProgress
		{
			set
			{
				if (_isAnyMeterUpdateInProgress != value)
				{
					_isAnyMeterUpdateInProgress = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Unlike most setters here, this one stores the value without raising a change
		/// notification.
		/// </summary>
		public UpdateKind UpdateKind
		{
			set
			{
				if (_updateKind != value)
				{
					_updateKind = value;
				}
			}
		}

		public Interaction<string, bool> ConfirmUpdateDirection => _confirmUpdateDirection;
		public Interaction<string, bool> ConfirmUpdateStopsMeter => _confirmUpdateStopsMeter;
		public Interaction<string, bool> ConfirmAgencyUpdate => _confirmAgencyUpdate;
		public Interaction<string, bool> ConfirmUpdateDfuMeter => _confirmUpdateDfuMeter;
		#endregion

		#region Events
		public event EventHandler<MeterAvailabilityChangedEventArgs>? MeterAvailabilityChanged;
		#endregion
		public Interaction<string, bool> DisplayMessageNoResponse { get => _displayMessageNoResponse; }
		bool _onlyActiveMode;
		public bool OnlyActiveMode
		{
			set
			{
				if (_onlyActiveMode != value)
				{
					_onlyActiveMode = value;
				}
			}
		}

		// This observable is bound to the CanExecute method of TriggerDfuScanCommand
		private IObservable<bool> _canTriggerDfuScan;
		/// <summary>
		/// The constructor passes the field to TriggerDfuScanCommand after PerformFinalSetupSteps
		/// runs. Only the value present at that moment gates the command.
		/// </summary>
		public virtual IObservable<bool> CanTriggerDfuScan
		{
			set
			{
				if (_canTriggerDfuScan != value)
				{
					_canTriggerDfuScan = value;
					OnPropertyChanged();
				}
			}
		}

		#region Public Methods
		public void BackupTabHeaderList()
		{

			// Names are copied back only after a move or rename has marked the list. Entries are
			// paired by position: project i of _projectList is tab i + 1 of _tabHeaderList, whose
			// first tab is "Not in project".
			if (this._needBackupTabHeaderList)
			{
				// Example: with 4 tabs and 2 projects, i runs from 1 to 2. Project 0 takes tab 1's
				// name and project 1 takes tab 2's name, and any extra tab or project is left
				// untouched.
				for (int i = 1; i < this._tabHeaderList.Count && i <= _projectList.Count; i++)
				{
					_projectList[i - 1].Name = this._tabHeaderList[i].Name;
				}
			}
		}

		// Whenever the modal dialog results in cancel/no, we should release this.
		public void ClearSelectedDevice()
		{
			this.SelectedDevice = null;
		}
		/// <summary>
		/// The meter's bindings are released at once, but removal from the lists is only queued on
		/// the main thread. Right after return, both lists may still hold the meter.
		/// </summary>
		public void HideMeter(IMeterViewModel? mvm)
		{
			mvm.RemovedDisposable();
			this.RemoveFromTabHeaderList(mvm);
		}

		public void HideMeter(int index)
		{
			// A missing list or an out-of-range index is ignored. An item at that index that is
			// not a meter, such as a collection, is ignored too.
			if (_flatTabHeaderList == null || index < 0 || index >= _flatTabHeaderList.Count)
			{
				return;
			}

			if (_flatTabHeaderList[index] is IMeterViewModel mvm)
			{
				this.HideMeter(mvm);
			}
		}

		public void UpdateTCPSettings(
			 int id,
			 string host,
			 ushort port,
			 bool? secure,
			 bool fixedSite)
		{

			// Passes the settings straight to the connection service, which stores them by meter
			// id.
			this._connectionService.UpdateTCPSettings(
				id,
				host, port, secure, fixedSite);

		}

		// This method actually moves the meter. In other words, it does both" ours" and the " ESM's" side.
		public void MoveMeter(
			ITabViewModel? sourceVm,
			ITabViewModel? targetVm)
		{
			// Dropping an item onto itself, compared by Id, does nothing.
			if (sourceVm.Id != targetVm.Id)
			{
				int id = sourceVm.Id;
				bool isMeterMoved = false;
				try
				{
					//Move Vm from iParent ==> new project
					ICollectionViewModel oldRoot = sourceVm.GetRoot() as ICollectionViewModel;
					ICollectionViewModel root = targetVm.GetRoot() as ICollectionViewModel;
					// Across roots, a model with the same Id that already sits in the target root
					// gets unhidden there. Otherwise the source is hidden in its old root.
					if (oldRoot != root)
					{
						// Need to unhide a hidden meter that's being dragged
						IMeterViewModel? hiddenMeter = root.GetMeterModelCollection().FirstOrDefault(m => m.Id == id);
						if (hiddenMeter == null)
						{
							sourceVm.HideMeter();
						}
						else
						{
							hiddenMeter.UnhideMeter();
						}
					}
					else
					{
						// Within one root, the source and its entry in the tab header list take
						// the target's parent.
						sourceVm.Parent = targetVm.Parent;
						// First throws when no tab's MeterList holds this Id. The catch below logs
						// that, and isMeterMoved stays false, so no refresh follows.
						var meter = this._tabHeaderList.SelectMany(p => p.MeterList).First(m => m.Id == sourceVm.Id);
						meter.Parent = targetVm.Parent;
						this.RefreshSetupManagerVisibility();
					}
					// The known meter takes its new place (project, parent) and is kept.
					if ((oldRoot != root || targetVm is IMeterViewModel) && _deviceSource is KnownMeterManager manager)
					{
						// The new parent is the target meter's Id when dropped on a meter and 0
						// otherwise. Example: dropping meter 7 on meter 12 in project 3 calls
						// MoveItem(7, 12, 3).
						manager.MoveItem(id, targetVm is IMeterViewModel ? targetVm.Id : 0, root.GetIdentifier());
						this.KeepKnownMeters();
					}
					// Reached only when every step above succeeded. Any exception skips the list
					// refresh, the cache invalidation and the organization event.
					isMeterMoved = true;
				}
				catch (Exception ex)
				{
					_logProvider.Log.Log(ex);
				}

				if (isMeterMoved)
				{
					// Update ListView
					this.RefreshTabHeaderList();
					_remoteResourceCache.Invalidate();
					// Queued on the main thread, so the view learns of the change after this
					// method returns.
					_dispatcherHelper.BeginInvokeOnMainThread(() => this.OnOrganizationChanged());
				}
			}
		}
		// This method actually moves the project. In other words, it does both" ours" and the " ESM's" side.
		public void MoveProject(
			IProjectViewModel sourceVm,
			ITabViewModel? targetVm,
			bool insideIfPossible)
		{
			if (sourceVm.Id == targetVm.Id)
			{
				return;
			}

			// if the target is a meter, we want to move the Project the same way as the meter.
			//
			if (targetVm is IMeterViewModel ||
				 targetVm is ICollectionViewModel collection && collection.GetIdentifier() > Constants.NotInProject)
			{
				this.MoveMeter(sourceVm, targetVm);
				return;
			}

			// Nesting happens only when asked for and the target is itself a project. The parent
			// is then set both on the view model and in the stored entry, and otherwise the
			// project is only reordered among its siblings.
			if (insideIfPossible && targetVm is IProjectViewModel)
			{
				sourceVm.Parent = targetVm;
				this.DataStoreProvider.DataStore.Update(
					p => p.Id == sourceVm.Id,
					p => p.Parent = targetVm.Id
				);
			}
			else
			{
				this.MoveProjectEntry(sourceVm.Id, targetVm.Id);
			}

			this.RefreshSetupManagerVisibility();

			// Updates the view, not the data model
			this._dispatcherHelper.BeginInvokeOnMainThread(() => OnOrganizationChanged());

			// The cache is invalidated right away, while the view update above is still queued.
			_remoteResourceCache.Invalidate();
		}
		// This method only move the item in our collection view so that the Esm and ours match.
		void MoveProjectEntry(int sourceId, int targetId)
		{
			// Example: with [A,B,C,D], moving A onto C removes A to give [B,C,D] and inserts at 2
			// to give [B,C,A,D]. Moving D onto B yields [A,D,B,C], so a move down lands after the
			// target and a move up lands before it.
			int sourceIndex = this._projectList.FindIndex(p => p.Id == sourceId);
			int targetIndex = this._projectList.FindIndex(p => p.Id == targetId);

			if (sourceIndex < 0 || targetIndex < 0)
			{
				return;
			}

			var entry = this._projectList[sourceIndex];
			this._projectList.RemoveAt(sourceIndex);
			this._projectList.Insert(targetIndex, entry);

			// Only entries matching sourceId are updated in the store. The entries whose positions
			// shifted keep their stored Index.
			this.DataStoreProvider.DataStore.Update(p => p.Id == sourceId,
				 p => p.Index = this._projectList.IndexOf(p));

			// Marks the names for copying on the next BackupTabHeaderList call, since positions in
			// the two paired lists have changed.
			this._needBackupTabHeaderList = true;
		}
		/// <summary>
		/// Returns without asking when the folder is missing or empty. Otherwise it asks yes/no,
		/// showing the path as the message, and on Yes deletes the top-level files and then each
		/// subfolder with its contents, while the folder itself stays. An IO or access error ends
		/// the deletion quietly, leaving whatever was already removed.
		/// </summary>
		async void AskAndDeleteProjectFilesAndFolders(string path)
		{
			var directory = new DirectoryInfo(path);
			if (!directory.Exists)
			{
				return;
			}

			var files = directory.EnumerateFiles();
			var folders = directory.EnumerateDirectories();

			if (!files.Any() && !folders.Any())
			{
				return;
			}

			var mdvm = new MessageDialogViewModel()
			{
				Title = LDStrings.strConfirmDeleteProjectTitle,
				Button = LDMessageBoxButton.YesNo,
				Image = LDMessageBoxImage.Question,
				Message = path
			};

			var result = await IoC.UserDialog.ShowMessageDialog(mdvm);

			if (result != LDMessageBoxResult.Yes)
			{
				return;
			}

			try
			{
				foreach (var file in files)
				{
					file.Delete();
				}

				foreach (var subdir in folders)
				{
					subdir.Delete(true);
				}
			}
			catch (IOException)
			{
			}
			catch (UnauthorizedAccessException)
			{
			}
		}
		public void HandleSelectedDevice(ITabViewModel device)
		{
			if (device == null)
			{
				return;
			}

			// The names are backed up before the selection changes, and all three steps run
			// together on the main thread. MeterViewContext becomes null when the device is not an
			// ObservableObject.
			_dispatcherHelper.BeginInvokeOnMainThread(() =>
			{
				BackupTabHeaderList();
				this.SelectedDevice = device;
				this.MeterViewContext = device as ObservableObject;
			});
		}
		private void SetDoStatusUpdates(bool allowed)
		{
			// Example: on a desktop with StatusInterval 0, a caller's true still becomes false. On
			// Edge, Android or iOS the outcome depends on IsConnectedToInternet instead, and with
			// no Options it is always false.
			if (Options != null)
			{
				if (Visibility.Default.Platform != DevicePlatform.Edge &&
					 Visibility.Default.Platform != DevicePlatform.Android &&
					 Visibility.Default.Platform != DevicePlatform.iOS)
				{
					allowed &= Options.StatusInterval > 0;
				}
				else
				{
					allowed &= Options.IsConnectedToInternet;
				}
			}
			else
			{
				allowed = false;
			}

			this.IsStatusUpdateAllowed = allowed;
		}

		public void SendCloseMeterTab(IMeterViewModel? mvm, bool quietly = false)
		{
		}
		/// <summary>
		/// This method Renames the project name and subscription model,as well as this project
		/// in the esm view.
		/// </summary>
		/// <remarks>This method should move into one of the collection
		/// types on the VM layer (perhaps the root) so we need not reference the various
		/// collections on the device panel.</remarks>
		public void RenameProject(ProjectTabViewModel project, string newName)
		{
			// An unchanged name returns before any event is raised.
			if (project.Name == newName)
			{
				// Don't do anything.
				return;
			}

			OnPropertyChanging();
			// Only entries with the Project role are renamed. Other roles still get the
			// surrounding changing/changed notifications and the cache invalidation.
			if (project.RoleType == EntryRole.Project)
			{
				project.Name = newName;
				this.UpdateProjectEntry(project);
			}
			OnPropertyChanged();

			this._dispatcherHelper.BeginInvokeOnMainThread(() => _remoteResourceCache.Invalidate());
		}

		/// <summary>
		/// An Id that is not in the dictionary makes this a no-op. Otherwise the view model is
		/// renamed and, inside one Commit, the result of SetName is added for each stored meter
		/// model with that Id.
		/// </summary>
		public void RenameDevice(int id, string newName)
		{
			if (this._viewModelDictionary.ContainsKey(id))
			{
				this._viewModelDictionary[id].Name = newName;

				this.DataStoreProvider.Commit(ds =>
				{
					ds.Read<IMeterModel>().Where(m => m.Id == id)
						.ForEach(m => ds.Add(m.SetName(newName)));
				});
			}
		}

		/// <summary>
		/// Only the in-memory project entry changes here. The lost-focus commands call
		/// RefreshProjectFile afterwards.
		/// </summary>
		public void UpdateProjectEntry(ProjectTabViewModel project)
		{
			if (project == null)
			{
				return;
			}

			var entry = _projectList.FirstOrDefault(p => p.Id == project.Id);
			if (entry != null)
			{
				entry.Name = project.Name;
			}
		}

		public void GetListOfSelectedMeters(List<string> listOfMeters)
		{
			if (listOfMeters == null || _flatTabHeaderList == null)
			{
				return;
			}

			// Appends to the caller's list without clearing it. A meter whose HeaderIsSelected is
			// null counts as unselected because of the == true test.
			listOfMeters.AddRange(_flatTabHeaderList.OfType<IMeterViewModel>()
				.Where(m => m.HeaderIsSelected == true)
				.Select(m => m.Name));
		}

		public void MoveTabItemTo(int end, int start)
		{
			// Note the argument order: end comes first. Both indices must lie within the list, or
			// the call is ignored; the first tab, "not in project", stays first, as the projects
			// are paired with the tabs after it.
			if (_tabHeaderList == null ||
				start < 1 || start >= _tabHeaderList.Count ||
				end < 1 || end >= _tabHeaderList.Count)
			{
				return;
			}

			// Example: with tabs [NotInProject,P1,P2,P3], MoveTabItemTo(3, 1) gives
			// [NotInProject,P2,P3,P1]. Projects [P1,P2,P3] lose index 0 and get it back at index
			// 2, giving [P2,P3,P1], so both lists still match.
			_tabHeaderList.Move(start, end);
			// The projects follow their tabs, so the two lists stay paired and the order is kept.
			var entry = _projectList[start - 1];
			_projectList.RemoveAt(start - 1);
			_projectList.Insert(end - 1, entry);
			_needBackupTabHeaderList = true;
			RefreshProjectFile();
			RefreshTabHeaderList();
		}

		public void UpdateProjectList(CollectionTabViewModel collectionVM)
		{
			if (collectionVM == null)
			{
				return;
			}

			// The backup flag is set even when no entry matches the Id.
			var entry = _projectList.FirstOrDefault(p => p.Id == collectionVM.Id);
			if (entry != null)
			{
				entry.Name = collectionVM.Name;
			}
			_needBackupTabHeaderList = true;
		}
		#endregion
		#region Private Methods
		private void _connectionService_DuplicateFound(object sender, DuplicateResolutionEventArgs e)
		{
			// Runs on the main thread. When no tab's Id equals the duplicate's parent, the name is
			// null and string.Format puts an empty string in its place.
			_ = this._dispatcherHelper.BeginInvokeOnMainThread(async () =>
			{
				var dupParent = this._tabHeaderList?
					.FirstOrDefault(c => c.Id == e.Duplicate.Parent);

				var dlgVM = new MessageDialogViewModel()
				{
					Title = LDStrings.strOldMeterMovedToNotInProject,
					Button = LDMessageBoxButton.OK,
					Image = LDMessageBoxImage.Information,
					Message = string.Format(LDStrings.strOldMeterMovedToNotInProject,
						e.OriginalEntry.Label, dupParent?.Name)
				};
				await this.DialogAsync(dlgVM);
			});
		}

		private void ExpandToNode(ITabViewModel node)
		{
		}
		private void _connectionService_Discovered(object sender, KnownMeterEntry e)
		{
		}
		private void _connectionService_Resolved(object sender, KnownMeterEntry e)
		{
		}
		private void _connectionService_ConnectionChange(object sender, ConnectionAggregationEventArgs e)
		{
		}
		private void _downloadManager_DownloadProgress(object sender, JObject json)
		{

			lock (SyncLock)
			{
				// The lock keeps the list walk and the per-meter Download calls together as one
				// step for each progress event.
				IEnumerable<IMeterViewModel> list = _flatTabHeaderList.OfType<IMeterViewModel>();

				if (json != null && json.TryGetValue("downloadId", out JToken? downloadToken))
				{
					// Example: {"downloadId": 42} sends the update only to meter 42. JSON without
					// that key, or a null json, reaches every meter in the flat list. The filter
					// is lazy, so the token is converted once for each meter.
					list = list.Where(mvm => mvm.Id == downloadToken.ToObject<int>());
				}

				foreach (IMeterViewModel vm in list)
				{
					// Meters that have no inner device model yet are skipped.
					if (vm.InnerDeviceModel != null)
					{
						vm.Download(json: json);
					}
				}
			}

		}

		private void CleanUpVmEntity(IMeterViewModel oldVM)
		{
			if (oldVM == null)
			{
				return;
			}

			// Removes the meter from both lookups by Id before releasing its bindings, so no
			// lookup hands out a disposed view model afterwards.
			_oldVMs.Remove(oldVM.Id);
			_viewModelDictionary?.TryRemove(oldVM.Id, out _);
			oldVM.RemovedDisposable();
		}

		private void RefreshSetupManagerVisibility()
		{
		}

		private void RemoveFromTabHeaderList(IMeterViewModel mvm)
		{
			if (mvm == null)
			{
				return;
			}

			// Runs on the main thread, where the bound collections live. A meter can appear in
			// several tabs, so each tab's MeterList is tried.
			_dispatcherHelper.BeginInvokeOnMainThread(() =>
			{
				_flatTabHeaderList?.Remove(mvm);

				if (_tabHeaderList != null)
				{
					foreach (var tab in _tabHeaderList)
					{
						tab.MeterList.Remove(mvm);
					}
				}
			});
		}

		private void InsertIntoTabHeaderList(ITabViewModel item)
		{
			if (item == null || _flatTabHeaderList == null)
			{
				return;
			}

			_dispatcherHelper.BeginInvokeOnMainThread(() =>
			{
				// The Contains check runs at execution time, so two queued inserts of the same
				// item add it only once. Only the flat list is touched here.
				if (!_flatTabHeaderList.Contains(item))
				{
					_flatTabHeaderList.Add(item);
				}
			});
		}

		private void ProcessMessage(MessagePayload payload)
		{
			// A monitor found or lost a known meter: the meter's row on the main page shows it.
			if (payload?.Target is BrireTo.SDK.ObviRa.Abstract.BLEConnection ble)
			{
				// The monitor's found-message name decides the state. Any other message about a
				// BLE connection counts as lost, and the returned task is not awaited.
				_ = ShowBleMeterStateAsync(ble, payload.MessageName == BrireTo.SDK.ObviRa.Connection.MonitorBase.DeviceFoundMessage);
				return;
			}
			if (!(payload?.Target is ConnectionEventArgs args) || args.EndPoint?.Device == null)
			{
				return;
			}
			bool found = payload.MessageName == nameof(BrireTo.SDK.BraviRa.Monitors.TcpMonitor.DeviceFound);
			// A lost device is shown with a null status, and a found one with the status that came
			// with the event.
			_ = ShowMeterStateAsync(args.EndPoint.Device, found ? args.DeviceStatus : null, found);
		}

		private void RestoreMultiSelectDefaults(MultiSelectEvent eventType)
		{
			// The event test runs at execution time on the main thread. If another MultiSelect
			// event has started by then, nothing is reset.
			_dispatcherHelper.BeginInvokeOnMainThread(() =>
			{
				if (_multiSelectEvent != eventType)
				{
					return;
				}

				this.MultiSelectSelectedMeterId = 0;
				this.MultiSelectSelectedMeterKey = null;
				this.MultiSelectSelectedMeterVm = null;
				this.MultiSelectFirmwareFile = null;
				this.MultiSelectCurrentFirmwareVersion = null;
				this.MultiSelectPreparedFirmwareFile = null;
				this.IsMultiSelectPreparedFileReady = false;
				this.MultiSelectExtractedFiles = default;
				this.IsMultiSelectExtractedFilesReady = false;
				// The event is reset last, so a ResetMultiSelectColumn call made just before this
				// method (as in the update-stops-meter handler) still sees the same event.
				this.MultiSelectEvent = default;
			});
		}

		private void ResetMultiSelectColumn(MultiSelectEvent eventType)
		{
			// Runs at once, unlike RestoreMultiSelectDefaults. Only the event in progress can hide
			// the column.
			if (_multiSelectEvent != eventType)
			{
				return;
			}

			this.IsMultiSelectColumnVisible = false;
		}
		#endregion
		/// <summary>
		/// PreferredConstructor tells the MvvmLight SimpleIoc container which constructor to use
		/// when it builds this view model.
		/// </summary>
		[PreferredConstructor]
		public DevicePanelViewModel(
			KnownMeterReader meterReader,
			IConnectionService connService,
			IModelFactory modelFactory,
			INavigationService navigationService,
			IPersistenceManager persistenceManager,
			IAutomatedDownloadManager automatedDownloadManager,
			IPortProvider portProvider,
			IOwnMeterCollection meterCollection,
			IRemoteResourceCache remoteResourceCache,
			ISpartanConnectedDeviceHelper spartanConnectedDeviceHelper,
			ICommonUtilities commonUtilities)
		{
			this.NavigationService = navigationService;
			this._commonUtilities = commonUtilities;
			this._spartanConnectedDeviceHelper = spartanConnectedDeviceHelper;
			this._logProvider = persistenceManager.LogProvider;
			this._projectList = new List<ProjectEntry>();
			this._needBackupTabHeaderList = false;
			this._remoteResourceCache = remoteResourceCache;
			this._portProvider = portProvider;

			this._dispatcherHelper = IoC.DispatcherHelper;

			#region Properties

			this.UpdaterFactory = IoC.Get<IUpdateManagerFactory>();
			this._dataStoreProvider = persistenceManager.Provider;
			this._options = persistenceManager;
			this.LDEnvironment = IoC.Get<ILdEnvironment>();
			this.DeviceSource = meterReader;
			this.ProjectSource = persistenceManager.Provider.DataStore;
			// Commits the data store once at construction, before any command can change it.
			this._projectSource.Commit();

			this._meterCollection = meterCollection;

			this._modelFactory = modelFactory;
			#endregion //Properties

			#region Commands
			this.RefreshCommand = new RelayCommand(
				 () =>
				 {
					 RefreshMetersAsync();
				 }, () => true
			);
			this._removeProjectCommand = new RelayCommand<ProjectTabViewModel>(
				 async vm =>
				 {
					 // A confirmation is asked only when the project holds more than one item.
					 // Only an explicit No stops the removal.
					 if (vm.MeterList.Count > 1)
					 {

						 var mdvm = new MessageDialogViewModel()
						 {
							 Title = LDStrings.strConfirmDeleteProjectTitle,
							 Button = LDMessageBoxButton.YesNo,
							 Image = LDMessageBoxImage.Warning,
							 Message = LDStrings.strConfirmDeleteProjectPromptPart1
						 };

						 // The dialog event is raised on a worker thread while the same dialog is
						 // shown. The two are not ordered against each other.
						 _ = Task.Run(() => this.TriggerDialogEvent(
							  new DialogEventArgs(DialogEventArgs.DialogEvent.ShowMessageDialog, mdvm)));
						 await IoC.UserDialog.ShowMessageDialog(mdvm);

						 if (mdvm.DialogResult == LDMessageBoxResult.No)
						 {
							 return;
						 }
					 }

					 var vmProj = vm;
					 // The NotInProject tab can never be removed.
					 if (vmProj != null && vmProj.GetIdentifier() != Constants.NotInProject)
					 {
						 // create a backup of the tab header list
						 // prior to modifying it
						 BackupTabHeaderList();

						 // remove all of the device panels
						 // and their associated models from 
						 // the collection and project lists
						 while (vmProj.MeterList.Count > 0)
						 {
							 try
							 {
								 var mvm = (MeterViewModelBase?)vmProj.MeterList[0];
								 if (mvm != null)
								 {

									 // unbind ourselves from the meter
									 mvm.RemovedDisposable();

									 mvm.Parent = mvm.GetCollection(this, Constants.NotInProject);
									 (mvm.Parent as ICollectionViewModel)?.MeterList.Add(mvm);
									 (_deviceSource as KnownMeterManager)?.MoveItem(mvm.Id, 0, Constants.NotInProject);

									 this.DataStoreProvider.DataStore.AddOrUpdate<ProjectEntry>(mvm.Id, (id, existing) =>
									 {
										 existing.Parent = Constants.NotInProject;
										 return existing;
									 });

									 this.DataStoreProvider.DataStore.AddOrUpdate<IMeterConnectionEntry>(mvm.Id, (id, existing) =>
									 {
										 existing.Connection.Parent = Constants.NotInProject;
										 return existing;
									 });

									 this.DataStoreProvider.DataStore.AddOrUpdate<IMeterModel>(mvm.Id, (id, existing) =>
									 {
										 existing.Parent = Constants.NotInProject;
										 return existing;
									 });
								 }
							 }
							 catch (Exception ex)
							 {
								 string strErr = LDStrings.strMsgDeleteProjectError + "\r" + ex.Message;
								 _logProvider.Log.Log(strErr);
							 }

							 _remoteResourceCache?.Invalidate();

							 vmProj.MeterList.Remove(vmProj.MeterList[0]);
						 }

						 vmProj.RaiseSetNotInProject();

						 var parent = vmProj;

						 // Only after the project is emptied are its stored entry, list entry and
						 // tab removed, so no meter is left pointing at a parent that is gone.
						 DataStoreProvider.DataStore.Remove<ProjectEntry>(parent.Id);
						 _projectList.RemoveAll(p => p.Id == parent.Id);

						 _tabHeaderList?.Remove(parent);
						 RefreshProjectFile();
						 KeepKnownMeters();
						 RefreshTabHeaderList();
						 await _dispatcherHelper.BeginInvokeOnMainThread(() => OnOrganizationChanged());
					 }
				 },
				 _ => true);

			this._hideInactive = new RelayCommand<CollectionTabViewModel>(vm =>
					 _dispatcherHelper.BeginInvokeOnMainThread(() =>
					{
						if (vm != null)
						{
							SetHideInactive(vm, true);
						}
						else 
						{
							// With no tab given, the setting applies to each tab. ToList takes a
							// snapshot before the tabs are walked.
							_tabHeaderList?.ToList().ForEach(p => SetHideInactive(p, true));
						}
						RefreshTabHeaderList();
					})
			);

			this._showAllCommand = new RelayCommand<CollectionTabViewModel>(vm =>
					_dispatcherHelper.BeginInvokeOnMainThread(() =>
					{
						if (vm != null)
						{
							SetHideInactive(vm, false);
						}
						else 
						{
							_tabHeaderList?.ToList().ForEach(p => SetHideInactive(p, false));
						}
						RefreshTabHeaderList();
					})
			);

			this._sortAscendingCommand = new RelayCommand<CollectionTabViewModel>(
				 async vm =>
				 {
					 // Ordered by Path, string-wise. OverwriteMeterList shows the new order and
					 // KeepMeterOrder persists it, and items that are not tab view models are
					 // dropped from the list.
					 var meterList = new ObservableCollection<ITabViewModel>(vm.MeterList.OfType<ITabViewModel>().OrderBy(m => m.Path));

					 vm.OverwriteMeterList(meterList);
					 KeepMeterOrder(meterList);

					 RefreshProjectFile();
					 RefreshTabHeaderList();

					 await _dispatcherHelper.BeginInvokeOnMainThread(() => OnOrganizationChanged());
				 }
			);

			this._sortDescendingCommand = new RelayCommand<CollectionTabViewModel>(
				 async vm =>
				 {
					 var meterList = new ObservableCollection<ITabViewModel>(vm.MeterList.OfType<ITabViewModel>().OrderByDescending(m => m.Path));

					 vm.OverwriteMeterList(meterList);
					 KeepMeterOrder(meterList);

					 RefreshProjectFile();
					 RefreshTabHeaderList();

					 await _dispatcherHelper.BeginInvokeOnMainThread(() => OnOrganizationChanged());
				 }
			);

			this._addNewMeterDlgCommand = new RelayCommand<CollectionTabViewModel>(async vm =>
			{
				// The same warning is shown for whichever tab the command is given.
				MessageDialogViewModel mdvm = new MessageDialogViewModel
				{
					Title = LDStrings.strApplicationTitle,
					Button = LDMessageBoxButton.OK,
					Image = LDMessageBoxImage.Warning,
					Message = LDStrings.strTransportNotFound
				};

				_ = Task.Run(() => TriggerDialogEvent(new DialogEventArgs(DialogEventArgs.DialogEvent.ShowMessageDialog, mdvm)));
				await _dispatcherHelper.BeginInvokeOnMainThread(async () =>
				{
					await IoC.UserDialog.ShowMessageDialog(mdvm);
				});
			}
			);

			this._modifyMeterConnectionDlgCommand = new RelayCommand<MeterViewModelBase>(async vm =>
			{
				if (vm == null)
				{
					return;
				}

				OnPropertyChanging();

				// For a Spartan1 meter with communication, a failed serial-number request ends the
				// command before the changed notification and OnEsmProjectModified.
				if (vm is Spartan1ViewModel spartanMeter && spartanMeter.HasSpartan1Communication)
				{
					// don't attempt to reconnect.
					if (!await _spartanConnectedDeviceHelper.RequestDeviceSerialNumber(spartanMeter))
					{
						return;
					}
				}

				OnPropertyChanged();
				OnEsmProjectModified();
			}
			);

			this._addNewProjectDlgCommand = new RelayCommand<CollectionTabViewModel>(
				 async vm =>
				 {
					 // Example: with "New Project" and "New Project - 1" present, the count is 2
					 // and the new name is "New Project - 2". With none present it is just "New
					 // Project".
					 int newProjectCount = _projectList.Where(p => p.Name.StartsWith("New Project")).Count();

					 var newProjectEntry = new ProjectEntry()
					 {
						 Id = Id.NewId(EntryRole.Project),
						 Role = EntryRole.Project,
						 Name = "New Project" + (newProjectCount > 0 ? $" - {newProjectCount}" : ""),
						 Index = _projectList.Count
					 };

					 _projectList.Add(newProjectEntry);
					 this.DataStoreProvider.DataStore.Add<ProjectEntry>(newProjectEntry);
					 RefreshProjectFile();

					 RefreshTabHeaderList();
					 await _dispatcherHelper.BeginInvokeOnMainThread(() => OnOrganizationChanged());
				 }
			);

			this._unhideMeterDlgCommand = new RelayCommand(
				 async () =>
				 {
					 // The dialog gets a copy, so its selection cannot change the hidden list
					 // while the dialog is open.
					 var unhideDialog = new UnhideMeterDialogViewModel(this._copyOfHiddenMeterList.ToList());

					 await _dispatcherHelper.BeginInvokeOnMainThread(async () =>
					 {
						 await IoC.UserDialog.ShowUnhideMeterDialog(unhideDialog);
					 });

					 if (unhideDialog.Result == true)
					 {
						 // Selected items are matched by display path. A null selection matches
						 // nothing, and ToList keeps the loop valid while items are removed from
						 // the list inside it.
						 foreach (var item in this._copyOfHiddenMeterList.Where(m => (unhideDialog.SelectedItems ?? new List<KnownMeterEntry>()).Select(s => s.AsDisplayPath()).Contains(m.AsDisplayPath())).ToList())
						 {
							 // A meter the user chose to forget leaves the known meters instead.
							 if (unhideDialog.ForgetMeter)
							 {
								 (_deviceSource as KnownMeterManager)?.ForgetItem(item.Id);
								 _copyOfHiddenMeterList.Remove(item);
								 continue;
							 }
							 // A meter with a project parent goes to that project's collection.
							 // Otherwise it goes to the one NotInProject tab, and Single throws if
							 // there are none or several.
							 var mvm = await this.AddMeterToTabHeaderListTask(item,
								 item.Parent != Constants.NotInProject ?
									 FindCollection(item.Parent) :
									 _tabHeaderList
										  .Single(p => p.GetIdentifier() == Constants.NotInProject));

							 // If this is going into a project then it should be hidden from view.
							 if (item.Parent != Constants.NotInProject)
							 {
								 mvm.HideMeter();
							 }

							 mvm.SetTabHeaderSelected(false);
							 _copyOfHiddenMeterList.Remove(item);
						 }
						 // Everything is saved once, after all selected meters have been handled.
						 _projectSource.WriteDataFile();
						 KeepKnownMeters();
						 RefreshTabHeaderList();
						 await _dispatcherHelper.BeginInvokeOnMainThread(() => OnOrganizationChanged());
					 }
				 }
			);

			// This text box will be enabled only for the project name
			this._renameCommand = new RelayCommand<object>(
				 field =>
				 {
					 if (field is ITabViewModel tab)
					 {
						 tab.IsNameEditable = true;
					 }
				 }
			);

			// The edited name is kept (true) or the stored one put back (false).
			this._textBoxLostFocusCommand = new RelayCommand<bool>(
				 result =>
				 {
					 // ToList takes a snapshot before IsNameEditable is cleared. When the edit is
					 // rejected, the name comes back from the project list, or stays as it is if
					 // no entry matches.
					 foreach (var project in _tabHeaderList.OfType<ProjectTabViewModel>().Where(p => p.IsNameEditable).ToList())
					 {
						 project.IsNameEditable = false;
						 if (result)
						 {
							 UpdateProjectEntry(project);
						 }
						 else
						 {
							 project.Name = _projectList.FirstOrDefault(p => p.Id == project.Id)?.Name ?? project.Name;
						 }
					 }
					 RefreshProjectFile();
				 }
			);

			// The text typed on the phone is the new name; an empty one leaves the name.
			this._textBoxLostFocusCommandMobile = new RelayCommand<string>(
				 result =>
				 {
					 foreach (var project in _tabHeaderList.OfType<ProjectTabViewModel>().Where(p => p.IsNameEditable).ToList())
					 {
						 project.IsNameEditable = false;
						 if (!string.IsNullOrWhiteSpace(result))
						 {
							 // The text is trimmed first, so "  A  " renames the project to "A".
							 // RenameProject does nothing when the name is the same.
							 RenameProject(project, result.Trim());
						 }
					 }
					 RefreshProjectFile();
				 }
			);

			this._toggleAutoDownloadCommand = new RelayCommand<TabViewModelBase>(
				 vm =>
				 {
					 if (vm != null)
					 {
						 // The view model flag flips even when no known-meter entry exists. The
						 // stored entry is updated only when one is found, and its AutoDelete
						 // setting is kept.
						 vm.AutomaticDownload = !vm.AutomaticDownload;
						 var entry = _deviceSource?.Items?.FirstOrDefault(e => e.Id == vm.Id);
						 if (entry != null && _deviceSource is KnownMeterManager manager)
						 {
							 manager.SetAutoDownload(vm.Id, vm.AutomaticDownload ? DownloadEvent.Automatic : DownloadEvent.ManualOnly, entry.AutoDelete);
							 KeepKnownMeters();
						 }
					 }
				 }
			);

			this._hideMeterCommand = new RelayCommand<MeterViewModelBase>(
				 meter =>
				 {
					 // The connection setup is cleared before hiding. The meter stays among the
					 // known meters, only marked hidden, and the tab lists are refreshed.
					 meter.ClearConnectionConfiguration();
					 HideMeter(meter);
					 (_deviceSource as KnownMeterManager)?.HideItem(meter.Id);
					 _viewModelDictionary.TryRemove(meter.Id, out _);
					 RefreshTabHeaderList();
				 });

			this._forgetMeterCommand = new RelayCommand<MeterViewModelBase>(
				 async meter =>
				 {
					 // Waits for the hide to run on the main thread before the meter is forgotten,
					 // then saves the known meters.
					 await _dispatcherHelper.BeginInvokeOnMainThread(() => this.HideMeter(meter));
					 (_deviceSource as KnownMeterManager)?.ForgetItem(meter.Id);
					 _viewModelDictionary.TryRemove(meter.Id, out _);
					 KeepKnownMeters();
				 }
			);

			this._pushSettingsCommand = new RelayCommand<MeterViewModelBase>(
				 async meter =>
				 {
					 // Shows the dialog only; nothing here reads its result.
					 _pushSettingsToAllDlgVM = new PushSettingsDialogViewModel();
					 await _dispatcherHelper.BeginInvokeOnMainThread(async () =>
					 {
						 await IoC.UserDialog.ShowPushSettingsToAllMetersDialog(_pushSettingsToAllDlgVM);
					 });
				 }
			);

			#endregion

			this._oldVMs = new Dictionary<int, IMeterViewModel>();

			this._connectionService = connService;
			// Dispose removes these four handlers and the options handler, which is why they are
			// named methods rather than lambdas.
			this._connectionService.DuplicateFound += this._connectionService_DuplicateFound;
			this._connectionService.Discovered += this._connectionService_Discovered;
			this._connectionService.Resolved += this._connectionService_Resolved;
			this._connectionService.ConnectionChange += this._connectionService_ConnectionChange;

			this._meterCollection.PasswordChanged += MeterCollection_PasswordChanged;

			this._options.OptionsChanged += this._options_OptionsChanged;

			this.GetFilesFromZipArchiveCommand = ReactiveCommand.CreateFromTask<string, ExtractedFiles>(async zipArchive =>
			{
				// A dialog answers once, so each pick gets its own.
				var defFileDialog = new FileDialogViewModel()
				{
					DefaultPath = @"C:\"
				};
				var result = await this.TransportApi.GetUpdateFilesFromZipArchive(this.LastDeviceSerialNumber, zipArchive, defFileDialog);
				// The progress event is raised whether or not any files were found, and it is not
				// awaited.
				_ = TriggerDialogEvent(new DialogEventArgs(DialogEventArgs.DialogEvent.Progress));

				if (result == ExtractedFiles.Empty)
				{
					var mdvm = new MessageDialogViewModel
					{
						Title = LDStrings.strApplicationTitle,
						Button = LDMessageBoxButton.OK,
						Image = LDMessageBoxImage.Warning,
						Message = string.Format(LDStrings.fmtMsgNoMetersInSerialRange, this.LastDeviceSerialNumber)
					};
					_ = Task.Run(() => TriggerDialogEvent(new DialogEventArgs(DialogEventArgs.DialogEvent.ShowMessageDialog, mdvm)));
					await _dispatcherHelper.BeginInvokeOnMainThread(async () =>
					{
						await IoC.UserDialog.ShowMessageDialog(mdvm);
					});
				}

				// The list is updated even with an empty result, so an earlier archive's files are
				// replaced.
				UpdateArchivedFileList(result);

				return result;
			});

			this.GetUpdateFileCommand = ReactiveCommand.CreateFromTask<(ExtractedFiles, string), ExtractedFiles>
				(async x => await this.TransportApi.GetUpdateFile(x.Item1, Scope.Local, x.Item2));

			// Define the actions to do on the interactions
			this._confirmUpdateDirection = new Interaction<string, bool>();
			this._confirmUpdateDirection.RegisterHandler(async context =>
			{
				MessageDialogViewModel mdvm = new MessageDialogViewModel()
				{
					Button = LDMessageBoxButton.YesNo,
					Image = LDMessageBoxImage.Question,
					Title = LDStrings.strConfirmUpdateDirectionTitle,
					Message = context.Input
				};

				await _dispatcherHelper.BeginInvokeOnMainThread(async () =>
				{
					await IoC.UserDialog.ShowMessageDialog(mdvm);
				});

				// Only an explicit No gives false. Any other result, for instance a dialog closed
				// without an answer, counts as yes.
				context.SetOutput(mdvm.DialogResult != LDMessageBoxResult.No);
			});

			this._confirmUpdateStopsMeter = new Interaction<string, bool>();
			this._confirmUpdateStopsMeter.RegisterHandler(async context =>
			{
				// With no meter updating or downloading, the answer is true without asking.
				var busyMeterCount = this._meterCollection.CountMatching(c => c.IsUpdating || c.IsDownloading);

				if (busyMeterCount > 0)
				{
					MessageDialogViewModel mdvm = new MessageDialogViewModel
					{
						Title = LDStrings.strConfirmUpdateStopsMeterTitle,
						Button = LDMessageBoxButton.YesNoCancel,
						Image = LDMessageBoxImage.Warning,
						Message = context.Input
					};

					_ = TriggerDialogEvent(new DialogEventArgs(DialogEventArgs.DialogEvent.ShowMessageDialog, mdvm));
					await _dispatcherHelper.BeginInvokeOnMainThread(async () =>
					{
						await IoC.UserDialog.ShowMessageDialog(mdvm);
					});

					// Cancel stops the update. No clears the MultiSelect state but still answers
					// true, and Yes answers true.
					if (mdvm.DialogResult == LDMessageBoxResult.Cancel)
					{
						context.SetOutput(false);
					}
					else if (mdvm.DialogResult == LDMessageBoxResult.No)
					{
						this.ResetMultiSelectColumn(_multiSelectEvent);
						this.RestoreMultiSelectDefaults(_multiSelectEvent);
						context.SetOutput(true);
					}
					else
					{
						context.SetOutput(true);
					}
				}
				else
				{
					context.SetOutput(true);
				}

			});

			this._confirmAgencyUpdate = new Interaction<string, bool>();
			this._confirmAgencyUpdate.RegisterHandler(async context =>
			{
				MessageDialogViewModel mdvm = new MessageDialogViewModel
				{
					Title = LDStrings.strConfirmAgencyUpdateTitle,
					Button = LDMessageBoxButton.OKCancel,
					Image = LDMessageBoxImage.Question,
					Message = context.Input
				};

				_ = TriggerDialogEvent(new DialogEventArgs(DialogEventArgs.DialogEvent.ShowMessageDialog, mdvm));
				await _dispatcherHelper.BeginInvokeOnMainThread(async () =>
				{
					await IoC.UserDialog.ShowMessageDialog(mdvm);
				});

				// Only Cancel gives false; OK and any other result give true.
				context.SetOutput(mdvm.DialogResult != LDMessageBoxResult.Cancel);
			});

			this._confirmUpdateDfuMeter = new Interaction<string, bool>();
			this._confirmUpdateDfuMeter.RegisterHandler(async context =>
			{
				MessageDialogViewModel mdvm = new MessageDialogViewModel()
				{
					Button = LDMessageBoxButton.YesNo,
					Image = LDMessageBoxImage.Hand,
					Title = LDStrings.strConfirmUpdateDfuMeterTitle,
					Message = context.Input
				};

				_ = TriggerDialogEvent(new DialogEventArgs(DialogEventArgs.DialogEvent.ShowMessageDialog, mdvm));
				await _dispatcherHelper.BeginInvokeOnMainThread(async () =>
				{
					await IoC.UserDialog.ShowMessageDialog(mdvm);
				});

				// Only an explicit No gives false.
				context.SetOutput(mdvm.DialogResult != LDMessageBoxResult.No);
			});

			this._displayMessageNoResponse = new Interaction<string, bool>();
			this._displayMessageNoResponse.RegisterHandler(async context =>
			{
				// The No string is used as the dialog title. Only Cancel gives false.
				string messageCaption = LDStrings.strNo;
				MessageDialogViewModel mdvm = new MessageDialogViewModel()
				{
					Button = LDMessageBoxButton.OKCancel,
					Image = LDMessageBoxImage.Question,
					Title = messageCaption,
					Message = context.Input
				};

				_ = TriggerDialogEvent(new DialogEventArgs(DialogEventArgs.DialogEvent.ShowMessageDialog, mdvm));
				await _dispatcherHelper.BeginInvokeOnMainThread(async () =>
				{
					await IoC.UserDialog.ShowMessageDialog(mdvm);
				});

				context.SetOutput(mdvm.DialogResult != LDMessageBoxResult.Cancel);
			});
			// Runs after every command and interaction exists, and before MeterViewContext and
			// TriggerDfuScanCommand are set.
			this._isActivated = this.PerformFinalSetupSteps(_logProvider);

			#region Subscriptions
			// Picks the first header-selected meter that is valid for its view. The result is null
			// when no list exists yet or no meter matches.
			this.MeterViewContext = (ObservableObject)_flatTabHeaderList?
				 .FirstOrDefault(mvm => mvm.HeaderIsSelected == true && mvm.ValidViewModelForMeter());

			this.TriggerDfuScanCommand = ReactiveCommand.CreateFromTask(() =>
			{
				_logProvider.LogAsync(LogLevel.Info, "Attempting to trigger DFU from activity panel");

				// The scan runs on a worker thread. The log call before it is not awaited.
				return Task.Run(() => _modelFactory
					 .TriggerDfuScan(Visibility.Default.UpdatePath, this._logProvider));
			}, _canTriggerDfuScan);

			this._disposables = new CompositeDisposable();

			// The setter must run first, since the subscription below reads the field it fills.
			this.DownloadManager = automatedDownloadManager;
			this._downloadManager.DownloadProgress += _downloadManager_DownloadProgress;
			#endregion Subscriptions
		}

		/// <summary>
		/// This is done as a method so that the dispose code can
		/// properly subscribe and unsubscribe from the needed
		/// events throughout the panel and its sub-children
		/// </summary>
		void _options_OptionsChanged(object sender, OptionChangeType e)
		{
			// Only a StatusInterval change is handled. SetDoStatusUpdates can still turn status
			// updates off, for example when the new interval is 0 on a desktop.
			if (e == OptionChangeType.StatusInterval)
			{
				this.StatusInterval = Options.StatusInterval;
				this.SetDoStatusUpdates(true);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Repeat calls return at once, since IsDisposed is set below whether or not disposing
			// is true.
			if (_isDisposed)
			{
				return;
			}

			if (disposing)
			{
				if (_connectionService != null)
				{
					_connectionService.DuplicateFound -= _connectionService_DuplicateFound;
					_connectionService.Discovered -= _connectionService_Discovered;
					_connectionService.Resolved -= _connectionService_Resolved;
					_connectionService.ConnectionChange -= _connectionService_ConnectionChange;
				}

				if (_options != null)
				{
					_options.OptionsChanged -= _options_OptionsChanged;
				}

				if (_downloadManager != null)
				{
					_downloadManager.DownloadProgress -= _downloadManager_DownloadProgress;
				}

				// The null check covers a Dispose call made before the constructor reached the
				// point where this is created.
				_disposables?.Dispose();
			}

			this.IsDisposed = true;
			// The base class is disposed last, after every handler here has been removed.
			base.Dispose(disposing);
		}
	}
}
