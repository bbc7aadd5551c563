/*
 * A base view model for one meter in a tab. It holds the meter's clock text, run state, update and
 * unbundle progress, and login and availability flags, mostly as private fields written through
 * setters. The read-only values come from ObservableAsPropertyHelper fields. Reactive commands for
 * the three update kinds are built from gating observables that must already be assigned, because
 * a ReactiveCommand reads its canExecute only when it is created. Activation turns status polling
 * on and ties its shutdown to the activation's disposable. Several handlers cancel the shared
 * update CancellationTokenSource or replace the status and unbundle SerialDisposables, and derived
 * classes supply the four abstract time and run-state operations.
 */
using System;
using System.Linq.Expressions;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Humanizer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NodaTime;
using BrireTo.SDK.LorvaDex;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Extensions;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Models;
using BrireTo.SDK.LorvaDex.Utilities;
using ReactiveUI;
using BrireTo.SDK.LDDialogServiceStd.Core;
using BrireTo.SDK.VelveDor.Interface;
using BrireTo.SDK.VelveDor.Utilities;
using BrireTo.SDK.VelveDor.ViewModels;
using BrireTo.SDK.VelveDor.ViewModels.Dialogs;
using BrireTo.SDK.MimeMex;

namespace BrireTo.SDK.VelveDor.Base {
    public abstract partial class MeterViewModelBase : TabViewModelBase, IMeterViewModel
    {
        #region Fields
        /// <summary>
        /// Returned unchanged by the Initialization override, so every read hands out the same Task
        /// instance; it is readonly, so only a constructor can set it.
        /// </summary>
        private readonly Task _initialization;

        /// <summary>
        /// Protected so derived meter view models share one instance; readonly, so it cannot be
        /// replaced after construction.
        /// </summary>
        protected readonly ICommonUtilities _commonUtilities;

        private bool _isDisposed = false;

        private VisibleState _tabVisibility;

        private bool _meterStateChangeVisible;

        private string _formattedPcTime;

        private string _formattedMeterTime;

        private uint _meterEpoch;

        private bool _canAutoDownload;

        private bool _isStreaming;

        private bool _isClosing;

        /// <summary>
        /// A BehaviorSubject replays its latest value to each new subscriber, so a late subscriber
        /// learns at once whether an update is running instead of waiting for the next change.
        /// </summary>
        private BehaviorSubject<bool> _anyUpdateExecuting;

        private IObservable<bool> _noUpdateExecuting;

        private bool _meterUpdateAvailable;

        private UpdateProgressStage _updateStage;

        private UpdateProgressView _updateView;

        private string _updateFilePath;

        private bool _updateSucceeded;

        private bool _isUpdateInProgress;

        private bool _hasGoneOffline;

        private string _updateMessage;

        private int _updateBar;

        private double _updateProgressSpeed;

        private string _updateNotice;

        private bool _isProgressBarVisible;

        private int _unbundleProgressBar;

        private double _unbundleProgressSpeed;

        private bool _unbundleProgressVisibility;

        private string _unbundleProgressMessage;

        private string _resultMessage;

        private bool _allFilesDownloaded;
        
        private MeterViewModelBase _currentViewModel;

        private IMeterViewModel _contextViewModel;

        private bool _isSelectedForSettingsPush;

        private int _statusInterval;

        private bool _doStatusUpdate;

        private bool _isStatusUpdateEnabled;

        private bool _doLiveStatusUpdate;

        private IObservable<EventPattern<ProgressEventArgs>> _updateProgressObservable;

        /// <summary>
        /// A SerialDisposable holds at most one inner subscription, and assigning a new one
        /// disposes the previous one. Once the SerialDisposable itself is disposed, anything
        /// assigned to it later is disposed at once, which is why the reset methods below replace
        /// the whole object after disposing it.
        /// </summary>
        private SerialDisposable _statusSub;

        /// <summary>
        /// Handled the same way as _statusSub: ResetUnbundleSubscription disposes it and then swaps
        /// in a new SerialDisposable.
        /// </summary>
        private SerialDisposable _unbundleSub;

        private SerialDisposable _updateTimeoutSub;

        private bool _isStatusUpdateActive;

        private bool _isUnbundleUpdateActive;

        private bool _isProgressIndeterminate;
        
        /// <summary>
        /// Each property backed by an ObservableAsPropertyHelper returns the latest value its
        /// source emitted, or the helper's initial value before the first emission; none of them
        /// can be assigned from this class.
        /// </summary>
        private readonly ObservableAsPropertyHelper<bool> _isAuthenticated;

        private readonly ObservableAsPropertyHelper<bool> _isAdminUser;

        private readonly ObservableAsPropertyHelper<bool> _isFormatEnabled;

        private JObject _userInfo;

        private bool _showUnbundleProgress;

        private ExtractedFiles _extracted;

        private bool _isMultiSelectChecked;

        private readonly ObservableAsPropertyHelper<bool> _isMultiSelectCheckVisible;

        private VisibleState _multiSelectCheckVisibility;

        private ImageId _multiSelectWarningIcon;

        private VisibleState _multiSelectWarningVisibility;

        private string _multiSelectWarningTooltip;

        private bool _isFirmwareUpdateAvailable;

        private bool _isOptionsUpdateAvailable;

        private bool _isIntEtUpdateAvailable;

        private string _firmwareUpdateTooltip;

        private string _optionsUpdateTooltip;

        private bool _isAgencySupportEnabled;

        private bool _isFirmwareAgencyApproved;

        private Agency _agency;

        /// <summary>
        /// These helpers back the read-only progress, connection and availability properties
        /// further down; each of those properties only reads .Value.
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _updateProgressMessage;

        private readonly ObservableAsPropertyHelper<int> _updateProgressBar;

        private readonly ObservableAsPropertyHelper<bool> _progressIsIndeterminate;

        private readonly ObservableAsPropertyHelper<bool> _progressBarIsVisible;

        private readonly ObservableAsPropertyHelper<FileState> _meterFileState;

        private readonly ObservableAsPropertyHelper<bool> _isConnected;

        private readonly ObservableAsPropertyHelper<bool> _firmwareUpdateAvailable;

        private readonly ObservableAsPropertyHelper<bool> _optionsUpdateAvailable;

        private readonly ObservableAsPropertyHelper<bool> _intEtUpdateAvailable;

        private readonly ObservableAsPropertyHelper<bool> _isAnyMeterUpdateInProgress;

        private readonly ObservableAsPropertyHelper<UpdateKind> _inProgressUpdateKind;

        private readonly ObservableAsPropertyHelper<bool> _isConnectionModifiable;

        private readonly ObservableAsPropertyHelper<bool> _isAuthRequired;

        private readonly ObservableAsPropertyHelper<JObject> _statusJson;

        private readonly ObservableAsPropertyHelper<bool> _showInList;

        /// <summary>
        /// These gating observables are handed to ReactiveCommand.CreateFromObservable in
        /// SetupUpdateCommands, and that method reads them only at that moment.
        /// </summary>
        private IObservable<bool> _canUpdateFirmware;

        private IObservable<bool> _canUpdateOptions;

        private IObservable<bool> _canUpdateIntEt;

        private IObservable<bool> _canStartStatusUpdate;

        private IObservable<bool> _canStopStatusUpdate;

        private IObservable<bool> _canStartUnbundleUpdate;

        private IObservable<bool> _canStopUnbundleUpdate;

        private bool _firmwareVersionIssue;

        private IMeterModel _model;

        private string _meterWinZoneId;

        private IDisposable _panelInfoSub;

        /// <summary>
        /// OnAutoDownloadChanged and OnRunStateResponse both cancel it through a null check;
        /// cancelling a source that is already cancelled has no further effect.
        /// </summary>
        private CancellationTokenSource _updateCts;

        private readonly string _infoBlock1;

        /// <summary>
        /// The key looked up in StatusJson by InfoBlock4; _infoBlock4Default is the text used when
        /// that lookup yields nothing.
        /// </summary>
        private readonly string _infoBlock4Key;

        private readonly string _infoBlock4Default;

        private readonly string _infoBlockExtra;

        private IObservable<bool> _canUpdate;

        private IObservable<bool> _anyUpdateInProgress;

        private string _loginLevel;

        private bool _loginFirst;

        private bool _upgradeAfterLogin;

        private IObservable<JObject> _userInfoChanged;

        private string _classAndKey;

        private string _fileNameVersion;

        private UpdateMeterDialogViewModel _updateVm;

        private string _timeoutResult;

        private int _stageTicker;

        private int _updateBarTicker;

        /// <summary>
        /// Created along with the object and disposed in Dispose(true); disposing a
        /// CompositeDisposable also disposes everything that was added to it.
        /// </summary>
        private CompositeDisposable _disposables = new CompositeDisposable();

        private int _activatedCount;

        /// <summary>
        /// The delegate behind the UpdateProgress event; its add and remove accessors combine into
        /// and remove from this field.
        /// </summary>
        private EventHandler<ProgressEventArgs> _updateProgress;

        /// <summary>
        /// Assigned by SetupUpdateCommands and null until it runs, as are the matching public
        /// command properties.
        /// </summary>
        private ReactiveCommand<Unit, Unit> _updateFirmwareCommand;

        private ReactiveCommand<Unit, Unit> _updateOptionsCommand;

        private ReactiveCommand<Unit, Unit> _updateIntEtCommand;

        private ReactiveCommand<Unit, Unit> _startStatusUpdateCommand;

        private ReactiveCommand<Unit, Unit> _stopStatusUpdateCommand;

        /// <summary>
        /// Unlike the other commands, each run of this one yields a RawResponse instead of Unit.
        /// </summary>
        private ReactiveCommand<Unit, RawResponse> _startUnbundleUpdateCommand;

        private ReactiveCommand<Unit, Unit> _stopUnbundleUpdateCommand;

        private readonly TimeSpan LAST_DOWNLOADED_TIME_LIMIT;

        // Commands:
        private RelayCommand _infoCommand;

        /// <summary>
        /// Built by SetupRunStopCommand; RunStopCommand returns null until then.
        /// </summary>
        private RelayCommand<int> _runStopCommand;

        private IPersistenceManager _cache;
        #endregion

        #region IMeterViewModel Members

        /// <summary>
        /// Each derived meter view model supplies this; the time arrives as whole seconds plus a
        /// separate microseconds part.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public abstract Task SetTimeProperties(uint seconds, uint microseconds);

        [MethodImpl(MethodImplOptions.NoInlining)] public abstract Task<Tuple<string, string>> GetPcMeterStatusDateTime(uint seconds, uint microseconds);

        /// <summary>
        /// Run state can be set in two forms: an int that returns a JObject, or the RunState
        /// overload below that returns a JsonResponse.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public abstract Task<JObject> SetRunState(int runState);

        [MethodImpl(MethodImplOptions.NoInlining)] public abstract Task<JsonResponse> SetRunStateAsync(RunState state);

        public override Task Initialization
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _initialization;
        }

        public override bool IsDisposed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _isDisposed = value;
        }

        public VisibleState TabVisibility
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _tabVisibility = value;
        }

        /// <summary>
        /// Read from _connection on every get, with no cached copy kept here.
        /// </summary>
        public bool IsSupported => _connection.IsSupported;

        public bool MeterStateChangeVisible
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _meterStateChangeVisible = value;
        }

        public string FormattedPcTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _formattedPcTime = value;
        }

        public string FormattedMeterTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _formattedMeterTime = value;
        }

        public uint MeterEpoch
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _meterEpoch = value;
        }

        public bool CanAutoDownload
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _canAutoDownload = value;
        }

        public bool IsStreaming
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _isStreaming = value;
        }

        public bool IsClosing
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _isClosing = value;
        }

        /// <summary>
        /// The setter swaps in a new subject; subscribers of the previous instance stay attached to
        /// that old instance and receive nothing from the new one.
        /// </summary>
        public BehaviorSubject<bool> AnyUpdateExecuting
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _anyUpdateExecuting = value;
        }

        public IObservable<bool> NoUpdateExecuting
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _noUpdateExecuting = value;
        }

        public virtual bool MeterUpdateAvailable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _meterUpdateAvailable = value;
        }

        /// <summary>
        /// Both readable and writable; OnUpdateProgress writes it from each progress event.
        /// </summary>
        public UpdateProgressStage UpdateStage
        {
            get => _updateStage;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _updateStage = value;
        }

        public UpdateProgressView UpdateView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _updateView = value;
        }

        public string UpdateFilePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _updateFilePath = value;
        }

        public bool UpdateSucceeded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _updateSucceeded = value;
        }

        public bool IsUpdateInProgress
        {
            get => _isUpdateInProgress;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _isUpdateInProgress = value;
        }

        public bool HasGoneOffline
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _hasGoneOffline = value;
        }

        public string UpdateMessage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _updateMessage = value;
        }

        public int UpdateBar
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _updateBar = value;
        }

        public double UpdateProgressSpeed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _updateProgressSpeed = value;
        }

        public string UpdateNotice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _updateNotice = value;
        }

        public bool IsProgressBarVisible
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _isProgressBarVisible = value;
        }

        public int UnbundleProgressBar
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _unbundleProgressBar = value;
        }

        public double UnbundleProgressSpeed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _unbundleProgressSpeed = value;
        }

        public bool UnbundleProgressVisibility
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _unbundleProgressVisibility = value;
        }

        public string UnbundleProgressMessage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _unbundleProgressMessage = value;
        }

        public string ResultMessage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _resultMessage = value;
        }

        public bool AllFilesDownloaded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _allFilesDownloaded = value;
        }

        public MeterViewModelBase CurrentViewModel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _currentViewModel = value;
        }

        public virtual IMeterViewModel ContextViewModel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _contextViewModel = value;
        }

        public bool IsSelectedForSettingsPush
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _isSelectedForSettingsPush = value;
        }

        /// <summary>
        /// Time between two status requests, in ms; 0 or less takes the model's default.
        /// </summary>
        public int StatusInterval
        {
            get => _statusInterval;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _statusInterval = value;
        }

        /// <summary>
        /// While true and the view model has its model, the model's status is requested every
        /// <see cref="StatusInterval"/>.
        /// </summary>
        public bool DoStatusUpdate
        {
            // Unlike most setters in this class, which assign their field directly, this one goes
            // through SetProperty. OnActivated and ResetProgress drive this value.
            get => _doStatusUpdate;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => SetProperty(ref _doStatusUpdate, value);
        }

        public bool IsStatusUpdateEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _isStatusUpdateEnabled = value;
        }

        public bool DoLiveStatusUpdate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _doLiveStatusUpdate = value;
        }

        public IObservable<EventPattern<ProgressEventArgs>> UpdateProgressObservable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _updateProgressObservable = value;
        }

        public SerialDisposable StatusSub
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _statusSub = value;
        }

        public SerialDisposable UnbundleSub
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _unbundleSub = value;
        }

        public SerialDisposable UpdateTimeoutSub
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _updateTimeoutSub = value;
        }

        public bool IsStatusUpdateActive
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _isStatusUpdateActive = value;
        }

        public bool IsUnbundleUpdateActive
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _isUnbundleUpdateActive = value;
        }

        public bool IsProgressIndeterminate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _isProgressIndeterminate = value;
        }

        /// <summary>
        /// Reads the helper's current value on each get; there is no setter, so only the source
        /// observable changes it.
        /// </summary>
        public bool IsAuthenticated => _isAuthenticated.Value;

        public bool IsAdminUser => _isAdminUser.Value;

        public bool IsFormatEnabled => _isFormatEnabled.Value;

        public JObject UserInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _userInfo = value;
        }

        public bool ShowUnbundleProgress
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _showUnbundleProgress = value;
        }

        public ExtractedFiles Extracted
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _extracted = value;
        }

        public override bool IsMultiSelectChecked
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _isMultiSelectChecked = value;
        }

        public override bool IsMultiSelectCheckVisible => _isMultiSelectCheckVisible.Value;

        public override VisibleState MultiSelectCheckVisibility
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _multiSelectCheckVisibility = value;
        }

        public override ImageId MultiSelectWarningIcon
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _multiSelectWarningIcon = value;
        }

        public override VisibleState MultiSelectWarningVisibility
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _multiSelectWarningVisibility = value;
        }

        public override string MultiSelectWarningTooltip
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _multiSelectWarningTooltip = value;
        }

        /// <summary>
        /// Goes through SetProperty like DoStatusUpdate and Model, rather than assigning the field
        /// directly.
        /// </summary>
        public bool IsFirmwareUpdateAvailable
        {
            get => _isFirmwareUpdateAvailable;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => SetProperty(ref _isFirmwareUpdateAvailable, value);
        }

        public bool IsOptionsUpdateAvailable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _isOptionsUpdateAvailable = value;
        }

        public bool IsIntEtUpdateAvailable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _isIntEtUpdateAvailable = value;
        }

        public string FirmwareUpdateTooltip
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _firmwareUpdateTooltip = value;
        }

        public string OptionsUpdateTooltip
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _optionsUpdateTooltip = value;
        }

        public bool IsAgencySupportEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _isAgencySupportEnabled = value;
        }

        public bool IsFirmwareAgencyApproved
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _isFirmwareAgencyApproved = value;
        }

        public Agency Agency
        {
            get => _agency;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _agency = value;
        }

        /// <summary>
        /// These five values follow their helpers' sources and cannot be set here.
        /// </summary>
        public string UpdateProgressMessage => _updateProgressMessage.Value;

        public int UpdateProgressBar => _updateProgressBar.Value;

        public bool ProgressIsIndeterminate => _progressIsIndeterminate.Value;

        public bool ProgressBarIsVisible => _progressBarIsVisible.Value;

        public FileState MeterFileState => _meterFileState.Value;

        public bool IsConnected => _isConnected.Value;

        public virtual bool FirmwareUpdateAvailable => _firmwareUpdateAvailable.Value;

        public virtual bool OptionsUpdateAvailable => _optionsUpdateAvailable.Value;

        public virtual bool IntEtUpdateAvailable => _intEtUpdateAvailable.Value;

        public bool IsAnyMeterUpdateInProgress => _isAnyMeterUpdateInProgress.Value;

        public UpdateKind InProgressUpdateKind => _inProgressUpdateKind.Value;

        public virtual bool IsConnectionModifiable => _isConnectionModifiable.Value;

        public virtual bool IsAuthRequired => _isAuthRequired.Value;

        public JObject StatusJson => _statusJson.Value;

        public bool ShowInList => _showInList.Value;

        // Command conditions:
        public virtual IObservable<bool> CanUpdateFirmware
        {
            // Assigning a new observable after SetupUpdateCommands has run leaves
            // UpdateFirmwareCommand tied to the old one, since the command read _canUpdateFirmware
            // when it was created; the same holds for the other update conditions.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _canUpdateFirmware = value;
        }

        public virtual IObservable<bool> CanUpdateOptions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _canUpdateOptions = value;
        }

        public virtual IObservable<bool> CanUpdateIntEt
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _canUpdateIntEt = value;
        }

        public virtual IObservable<bool> CanStartStatusUpdate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _canStartStatusUpdate = value;
        }

        public virtual IObservable<bool> CanStopStatusUpdate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _canStopStatusUpdate = value;
        }

        public virtual IObservable<bool> CanStartUnbundleUpdate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _canStartUnbundleUpdate = value;
        }

        public virtual IObservable<bool> CanStopUnbundleUpdate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _canStopUnbundleUpdate = value;
        }

        public bool FirmwareVersionIssue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _firmwareVersionIssue = value;
        }

        /// <summary>
        /// Goes through SetProperty; per the DoStatusUpdate summary, status is requested only while
        /// a model is present.
        /// </summary>
        public IMeterModel Model
        {
            get => _model;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => SetProperty(ref _model, value);
        }

        public string MeterWinZoneId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _meterWinZoneId = value;
        }

        public IDisposable PanelInfoSub
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _panelInfoSub = value;
        }

        /// <summary>
        /// The setter only swaps the reference: the previous source is neither cancelled nor
        /// disposed here, so cancel it first if it must stop.
        /// </summary>
        public CancellationTokenSource UpdateCts
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _updateCts = value;
        }

        public override string InfoBlock1 => _infoBlock1;

        /// <summary>
        /// Returns the Display value inherited from the base class.
        /// </summary>
        public override string InfoBlock2 => Display;

        /// <summary>
        /// A get-only auto-property, so only a constructor can give it a value.
        /// </summary>
        public override string InfoBlock3 { get; }

        /// <summary>
        /// Falls back to _infoBlock4Default when StatusJson is null, the key is absent or its value
        /// is null. For example, with status {"k":"Run"} and key "k" it returns "Run"; with status
        /// {} it returns the default.
        /// </summary>
        public override string InfoBlock4 => StatusJson?[_infoBlock4Key]?.Value<string>() ?? _infoBlock4Default;

        /// <summary>
        /// Only this class can assign these two observables, through their private setters.
        /// </summary>
        public IObservable<bool> CheckStatusUpdate { get; private set; }

        public IObservable<bool> CheckUnbundleUpdate { get; private set; }

        public string LoginLevel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _loginLevel = value;
        }

        public bool LoginFirst
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _loginFirst = value;
        }

        public bool UpgradeAfterLogin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _upgradeAfterLogin = value;
        }

        public IObservable<JObject> UserInfoChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _userInfoChanged = value;
        }

        public string ClassAndKey
        {
            get => _classAndKey;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _classAndKey = value;
        }

        public string FileNameVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _fileNameVersion = value;
        }

        public UpdateMeterDialogViewModel UpdateVm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _updateVm = value;
        }

        public string TimeoutResult
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _timeoutResult = value;
        }

        public int StageTicker
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _stageTicker = value;
        }

        /// <summary>
        /// One of the few counters here that has a getter as well as a setter.
        /// </summary>
        public int UpdateBarTicker
        {
            get => _updateBarTicker;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _updateBarTicker = value;
        }

        #endregion

        /// <summary>
        /// Custom accessors that add to and remove from _updateProgress; removing a handler that
        /// was never added leaves the delegate unchanged.
        /// </summary>
        public event EventHandler<ProgressEventArgs> UpdateProgress
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add => _updateProgress += value;
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove => _updateProgress -= value;
        }

        /// <summary>
        /// Status updating is switched off first, and only then are the cancellation token, the
        /// subscription and the unbundle subscription renewed, in that order; derived classes that
        /// override this should keep the sequence.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ResetProgress()
        {
            DoStatusUpdate = false;
            NewCancellationToken();
            NewSubscription();
            NewUnbundleSubscription();
        }

        /// <summary>
        /// Copies only the speed and the stage from the event; nothing else in ProgressEventArgs is
        /// read here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnUpdateProgress(object sender, ProgressEventArgs e)
        {
            UpdateProgressSpeed = e.Speed;
            UpdateStage = e.Stage;
        }

        /// <summary>
        /// These command properties return null until SetupUpdateCommands has run, so bindings made
        /// earlier see no command.
        /// </summary>
        public virtual ReactiveCommand<Unit, Unit> UpdateFirmwareCommand => _updateFirmwareCommand;

        public virtual ReactiveCommand<Unit, Unit> UpdateOptionsCommand => _updateOptionsCommand;

        public virtual ReactiveCommand<Unit, Unit> UpdateIntEtCommand => _updateIntEtCommand;

        public virtual ReactiveCommand<Unit, Unit> StartStatusUpdateCommand => _startStatusUpdateCommand;

        public virtual ReactiveCommand<Unit, Unit> StopStatusUpdateCommand => _stopStatusUpdateCommand;

        public virtual ReactiveCommand<Unit, RawResponse> StartUnbundleUpdateCommand => _startUnbundleUpdateCommand;

        public virtual ReactiveCommand<Unit, Unit> StopUnbundleUpdateCommand => _stopUnbundleUpdateCommand;

        public RelayCommand InfoCommand => _infoCommand;

        public RelayCommand<int> RunStopCommand => _runStopCommand;

        /// <summary>
        /// Overrides the base version with an immediate return, so the base class's version does
        /// not run for this view model or for any subclass that does not override it again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetupViewCommunicationTask()
        {
            return;
        }

        /// <summary>
        /// Only the computed flag is kept; the DownloadEvent passed in is not stored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateAutoDownloadSettings(DownloadEvent autoDownload)
        {
            // CanAutoDownload is true when the download events include DownloadTypes.RetrieveFiles.
            // Any other event bits never count on their own.
            CanAutoDownload = (autoDownload.GetEvents() & DownloadTypes.RetrieveFiles) != 0;
        }

        /// <summary>
        /// Only the managed path disposes _disposables and, with it, every subscription added to
        /// it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _disposables?.Dispose();
            }
            // Called on both paths, so the base class runs its own cleanup whether or not
            // disposing is true.
            base.Dispose(disposing);
        }

        /// <summary>
        /// async void, so the caller cannot await it. The three Show calls run one after another,
        /// each finishing before the next starts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private async void OnActivated(CompositeDisposable d)
        {
            // The meter's status is followed while the view shows it.
            DoStatusUpdate = true;
            // Registered on the activation's CompositeDisposable, so when that scope is disposed
            // on deactivation, status updating is switched off again.
            d.Add(Disposable.Create(() => DoStatusUpdate = false));
            // Without a current user the update offers are skipped, but status updating stays on.
            if (AppViewModel.Instance.GetCurrentUser() != null)
            {
                await ShowUpdateFirmware();
                await ShowUpdateOptions();
                await ShowUpdateIntEt();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupUpdateProgress(bool value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupFileState(bool value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupConnectionState(bool value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupFirmwareUpdateAvailable(bool value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupOptionsUpdateAvailable(bool value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddProgressHandler(EventHandler<ProgressEventArgs> handler)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveProgressHandler(EventHandler<ProgressEventArgs> handler)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupIntEtUpdateAvailable(bool value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupUpdateInProgress(bool value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupUpdateKind(IObservable<bool> source)
        {
        }

        /// <summary>
        /// The value is not read; each call asks _commonCommands to start the connection-loss
        /// countdown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartConnectionLossCountdown(int value)
        {
            _commonCommands.StartCountdownToConnectionLoss();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTerminate(bool value)
        {
            // InitTerminate is started and not awaited; this method returns at once and keeps the
            // task only in a local variable.
            Task terminate = InitTerminate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnViewFilesChanged(string value)
        {
            // The reload runs for whatever value arrives; the string itself is not read.
            LoadViewFiles();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupRunStopCommand(int value)
        {
            // The async lambda makes Execute return as soon as SetRunState first yields.
            // ConfigureAwait(false) keeps the rest of the lambda from being posted back to the
            // captured context, and the returned JObject is discarded. Each call replaces
            // _runStopCommand with a new instance.
            _runStopCommand = new RelayCommand<int>(async state
                => await SetRunState(state).ConfigureAwait(continueOnCapturedContext: false));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupUpdateCommands(double value)
        {
            // The can-execute observables must be assigned before this runs. A null canExecute
            // makes ReactiveUI treat the command as always executable, and changing the field
            // afterwards does not reach a command that already exists. Each call builds three new
            // commands without disposing the previous ones.
            _updateFirmwareCommand = ReactiveCommand.CreateFromObservable(
            () => UpdateDeviceFirmware(),
            _canUpdateFirmware);

            _updateOptionsCommand = ReactiveCommand.CreateFromObservable(
            () => UpdateDeviceOptions(),
            _canUpdateOptions);

            _updateIntEtCommand = ReactiveCommand.CreateFromObservable(
            () => UpdateDeviceIntEt(),
            _canUpdateIntEt);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupStartStatusUpdate(bool value)
        {
            // WhenAnyValue emits the current IsAnyMeterUpdateInProgress on subscription and again
            // on each change, so starting status updates is allowed only while no meter update is
            // in progress.
            _canStartStatusUpdate = this.WhenAnyValue(
                prop => prop.IsAnyMeterUpdateInProgress,
                updateInProgress => updateInProgress == false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupStopStatusUpdate(string value)
        {
            _canStopStatusUpdate = this.WhenAnyValue(
                prop => prop.IsAnyMeterUpdateInProgress,
                updateInProgress => updateInProgress == false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnAutoDownloadChanged(ValueTuple<DownloadEvent, DownloadEvent> events)
        {
            // Any change of the auto-download pair cancels the current update token; the two
            // DownloadEvent values are not read.
            _updateCts?.Cancel();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnStatusUpdateChanged(bool value)
        {
            // Disposing the SerialDisposable also disposes its current status subscription. A new
            // one is then created because a disposed SerialDisposable would dispose any later
            // assignment at once. The bool argument is not read.
            _statusSub?.Dispose();
            _statusSub = new SerialDisposable();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetStatusSubscription()
        {
            // Does the same as OnStatusUpdateChanged, but takes no value, so it can be called
            // outside a property-change handler.
            _statusSub?.Dispose();
            _statusSub = new SerialDisposable();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnRunStateResponse(JsonResponse response)
        {
            // The update token is cancelled for any run-state response, whatever it contains.
            _updateCts?.Cancel();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetUnbundleSubscription()
        {
            // Disposes the current unbundle subscription and installs a new SerialDisposable, so
            // the next unbundle subscription can be assigned without being disposed at once.
            _unbundleSub?.Dispose();
            _unbundleSub = new SerialDisposable();
        }
    }
}
