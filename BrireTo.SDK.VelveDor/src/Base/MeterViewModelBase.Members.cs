using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.VelveDor.Interface;
using BrireTo.SDK.VelveDor.Update;
using BrireTo.SDK.VelveDor.Utilities;
using BrireTo.SDK.VelveDor.ViewModels;
using BrireTo.SDK.VelveDor.ViewModels.Dialogs;
using BrireTo.SDK.VelveDor.ViewModels.FileManagement;
using Newtonsoft.Json.Linq;
using ReactiveUI;

namespace BrireTo.SDK.VelveDor.Base
{
    /// <summary>
    /// The meter's identity and connection, the update it runs, and what the device panel asks of
    /// it.
    /// </summary>
    public abstract partial class MeterViewModelBase : IHasFiles
    {
        /// <summary>
        /// Status answers may stay away this many status intervals before the meter counts as gone.
        /// </summary>
        private const int MissedStatusIntervalsBeforeLoss = 3;

        private readonly MeterCommonCommands _commonCommands;
        private MeterConnection _connection;
        private string _serialNumber;
        private UpdateKind _updateKind;
        private string _oldVersion;
        private string _newVersion;
        private int _failedDownloadCounter;
        private NotificationArgs _lastNotification;
        private JArray _viewFiles;
        private bool _isDownloading;

        protected MeterViewModelBase()
        {
            _commonCommands = new MeterCommonCommands(TimeSpan.FromSeconds(MissedStatusIntervalsBeforeLoss * Math.Max(1, _statusInterval)));
            _commonCommands.ConnectionLost += (s, e) => HasGoneOffline = true;
            _disposables.Add(_commonCommands);

            this.WhenActivated(d => OnActivated(d));

            _initialization = InitializeWithModel();
            _statusSub = new SerialDisposable();
            _statusJson = this.WhenAnyValue(x => x.Model.StatusJson).ToProperty(this, x => x.StatusJson);
            _isConnected = _statusAnswered.DistinctUntilChanged().ToProperty(this, x => x.IsConnected);
            _disposables.Add(this.WhenAnyValue(x => x.Model, x => x.DoStatusUpdate).Subscribe(t => FollowStatus(t.Item1, t.Item2)));
            SetupRunStopCommand(default);
            SetupUpdateCommands(default);
        }

        /// <summary>
        /// Whether the last status request was answered.
        /// </summary>
        private readonly BehaviorSubject<bool> _statusAnswered = new BehaviorSubject<bool>(false);

        /// <summary>
        /// Done once the view model has its model and the model is initialized.
        /// </summary>
        private async Task InitializeWithModel()
        {
            IMeterModel model = await this.WhenAnyValue(x => x.Model).Where(m => m != null).FirstAsync();
            if (model.Initialization != null)
            {
                await model.Initialization.ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Starts the model's status updates when they are wanted, else ends them.
        /// </summary>
        private void FollowStatus(IMeterModel model, bool doStatusUpdate)
        {
            _statusSub.Disposable = model == null || !doStatusUpdate
                ? null
                : model.StartStatusUpdateRx(_statusInterval).Subscribe(response => _statusAnswered.OnNext(response.Success));
        }

        /// <summary>
        /// Raised with each notification the meter posts.
        /// </summary>
        public event EventHandler<NotificationArgs> Notification;

        /// <summary>
        /// The subscriptions that live as long as the view model.
        /// </summary>
        protected CompositeDisposable Disposables => _disposables;

        /// <summary>
        /// How the meter is reached; null while the view model has no meter.
        /// </summary>
        public MeterConnection Connection
        {
            get => _connection;
            set => SetProperty(ref _connection, value);
        }

        public IMeterModel InnerDeviceModel => _model;

        public virtual string SerialNumber
        {
            get => _serialNumber ?? _model?.SerialNumber ?? _connection?.Entry?.SerialNumber;
            set => SetProperty(ref _serialNumber, value);
        }

        public MeterType MeterType => _connection?.MeterType ?? MeterType.Unknown;

        /// <summary>
        /// The meter's nickname, else its serial number.
        /// </summary>
        public string DisplayName => !string.IsNullOrEmpty(Name) ? Name : SerialNumber;

        /// <summary>
        /// The label of the meter's entry ("serial: type" when it has no nickname).
        /// </summary>
        public string Label => _connection?.Entry?.MeterLabel ?? $"{SerialNumber}: {MeterType}";

        public UpdateKind UpdateKind
        {
            get => _updateKind;
            set => SetProperty(ref _updateKind, value);
        }

        public string OldVersion
        {
            get => _oldVersion;
            set => SetProperty(ref _oldVersion, value);
        }

        public string NewVersion
        {
            get => _newVersion;
            set => SetProperty(ref _newVersion, value);
        }

        public int FailedDownloadCounter
        {
            get => _failedDownloadCounter;
            set => SetProperty(ref _failedDownloadCounter, value);
        }

        /// <summary>
        /// The notification posted last; null before any.
        /// </summary>
        public NotificationArgs LastNotification
        {
            get => _lastNotification;
            private set => SetProperty(ref _lastNotification, value);
        }

        /// <summary>
        /// True from the first download report until the one that says it is done.
        /// </summary>
        public bool IsDownloading
        {
            get => _isDownloading;
            private set => SetProperty(ref _isDownloading, value);
        }

        /// <summary>
        /// The meter's files, as the meter lists them; null before they were read.
        /// </summary>
        public JArray ViewFiles
        {
            get => _viewFiles;
            private set => SetProperty(ref _viewFiles, value);
        }

        /// <summary>
        /// The manager of the meter's files; the device panel makes it.
        /// </summary>
        public FileManagerViewModel FileManager { get; set; }

        #region IHasFiles

        public int ConnectionId => Id;

        /// <summary>
        /// The meter's serial number: its files are kept in a folder of that name.
        /// </summary>
        public string ConnectionKey => _model?.SerialNumber ?? SerialNumber;

        public string SerialNumberHex => _connection?.Entry?.Mac?.ToString();

        public string DevModel => _model?.ModelName;

        public ITelemetryOperations TelemetryOperations => null;

        public ITargetDevicePort TargetDevicePort => null;

        public async Task DownloadFileAsync(FileNode file, System.IO.Stream destination, CancellationToken token)
        {
            IMeterModel model = _model ?? throw new InvalidOperationException("The view model has no meter.");
            token.ThrowIfCancellationRequested();
            JObject result = await model.StartFileDownload(file.FileName, file.Type, 0, destination, DownloadCause.Manual).ConfigureAwait(false);
            token.ThrowIfCancellationRequested();
            if (result.Value<bool>("complete") != true)
            {
                throw new System.IO.IOException($"{file.FileName} was not downloaded whole: {result.Value<string>("error")}");
            }
        }

        public Task<JArray> GetFileListAsync() => _model?.GetDataFileList() ?? Task.FromResult<JArray>(null);

        public async Task DeleteFilesAsync(System.Collections.Generic.IList<FileNode> files)
        {
            IMeterModel model = _model ?? throw new InvalidOperationException("The view model has no meter.");
            if (files == null)
            {
                await model.DeleteAllFiles().ConfigureAwait(false);
            }
            else
            {
                await model.DeleteFiles(new System.Collections.Generic.List<FileNode>(files)).ConfigureAwait(false);
            }
        }

        #endregion

        public override bool ValidViewModelForMeter() => _model != null || _connection != null;

        public void PostNotification(NotificationArgs args)
        {
            if (args == null)
            {
                return;
            }

            LastNotification = args;
            Notification?.Invoke(this, args);
        }

        /// <summary>
        /// Takes a download progress report: its "percent" moves the bar, its "message" is shown,
        /// and "done" ends it.
        /// </summary>
        public void Download(JObject json)
        {
            if (json == null)
            {
                return;
            }

            int? percent = json.Value<int?>("percent");
            if (percent.HasValue)
            {
                UpdateBar = Math.Max(0, Math.Min(100, percent.Value));
                UpdateBarTicker = _updateBarTicker + 1;
            }

            string message = json.Value<string>("message");
            if (message != null)
            {
                UpdateMessage = message;
            }

            if (json.Value<bool?>("failed") == true)
            {
                FailedDownloadCounter++;
            }

            if (json.Value<bool?>("done") == true)
            {
                AllFilesDownloaded = true;
                IsProgressBarVisible = false;
                IsDownloading = false;
            }
            else
            {
                IsProgressBarVisible = true;
                IsDownloading = true;
            }
        }

        /// <summary>
        /// Unbinds the view model from its meter: its status, unbundle, timeout and panel
        /// subscriptions end and the connection countdown stops.
        /// </summary>
        public void RemovedDisposable()
        {
            IsClosing = true;
            _commonCommands.StopCountdown();
            _statusSub?.Dispose();
            _unbundleSub?.Dispose();
            _updateTimeoutSub?.Dispose();
            _panelInfoSub?.Dispose();
            _updateCts?.Cancel();
        }

        /// <summary>
        /// Forgets how the meter was reached.
        /// </summary>
        public void ClearConnectionConfiguration()
        {
            if (_connection?.Connection != null)
            {
                _connection.Connection = null;
            }
            Connection = null;
        }

        /// <summary>
        /// The collection of <paramref name="panel"/> whose identifier is
        /// <paramref name="identifier"/>; null when it has none.
        /// </summary>
        public ICollectionViewModel GetCollection(DevicePanelViewModel panel, int identifier) =>
            panel?.FindCollection(identifier);

        /// <summary>
        /// Ends the meter's session: status requests stop and the meter is told to let go.
        /// </summary>
        protected virtual async Task InitTerminate()
        {
            RemovedDisposable();
            if (_model != null)
            {
                try
                {
                    await _model.DisconnectAsync().ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    Log.Error("Ending the meter session failed", ex);
                }
            }
        }

        /// <summary>
        /// Reads the meter's file list again into <see cref="ViewFiles"/>.
        /// </summary>
        protected virtual async void LoadViewFiles()
        {
            if (_model == null)
            {
                return;
            }

            try
            {
                ViewFiles = await _model.GetDataFileList().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                Log.Error("Reading the meter's file list failed", ex);
            }
        }

        protected IObservable<Unit> UpdateDeviceFirmware() => UpdateDevice(UpdateKind.App);

        protected IObservable<Unit> UpdateDeviceOptions() => UpdateDevice(UpdateKind.Options);

        protected IObservable<Unit> UpdateDeviceIntEt() => UpdateDevice(UpdateKind.IntEt);

        /// <summary>
        /// Updates the meter with <paramref name="kind"/> from a firmware archive the user picks: the
        /// panel takes its update files (a DFU image first asks which meter type it is for), the
        /// progress dialog follows the update, and the meter's status then shows the new version.
        /// </summary>
        private IObservable<Unit> UpdateDevice(UpdateKind kind) => Observable.FromAsync(async token =>
        {
            DevicePanelViewModel panel = IoC.Get<DevicePanelViewModel>();
            if (_model == null || panel == null)
            {
                return;
            }

            panel.LastDeviceSerialNumber = SerialNumber;
            await panel.GetFilesFromZipArchiveCommand.Execute(null);
            ExtractedFiles files = await panel.GetUpdateFileCommand.Execute((panel.ZipArchiveExtractedFiles, _model.ModelName));
            ExtractedFile image = files?.FullUpdateFile?.File != null ? files.FullUpdateFile : files?.PatchFile;
            if (image?.File == null)
            {
                return;
            }

            var job = new UpdateMeter(this, kind == UpdateKind.Options ? UpdateType.Options : kind == UpdateKind.IntEt ? UpdateType.IntEt : UpdateType.Firmware)
            {
                UpdateKind = kind, ModelKey = _model.ModelName, MeterType = MeterType, SerialNumber = SerialNumber,
                Host = _connection?.Entry?.IpAddress, Port = _connection?.Entry?.Port ?? 0, OldVersion = _model.FirmwareVersion, NewVersion = files.Version
            };
            if (string.Equals(image.File.Extension, ".dfu", StringComparison.OrdinalIgnoreCase))
            {
                MeterType? dfuType = await panel.AskDfuMeterTypeAsync();
                if (dfuType == null)
                {
                    return;
                }
                job.MeterType = dfuType.Value;
            }

            bool following = _doStatusUpdate;
            ResetProgress();
            UpdateKind = kind;
            OldVersion = job.OldVersion;
            NewVersion = job.NewVersion;
            UpdateFilePath = image.File.FullName;
            IsUpdateInProgress = true;
            _ = Sys.DialogService.ShowCustomModalDialog(new UpdateProgressDialogViewModel(this));

            var reports = Observable.FromEventPattern<ProgressEventArgs>(h => UpdateProgress += h, h => UpdateProgress -= h);
            _updateTimeoutSub = new SerialDisposable
            {
                Disposable = new CompositeDisposable(
                    reports.Subscribe(new StageTimeoutObserver<EventPattern<ProgressEventArgs>>(this, nameof(UpdateStage))),
                    reports.Subscribe(new UpdateBarTimeoutObserver<EventPattern<ProgressEventArgs>>(this, nameof(UpdateBarTicker))))
            };
            UpdateManager manager = panel.UpdaterFactory?.CreateUpdateManager() ?? Sys.UpdateManager;
            EventHandler<ProgressEventArgs> report = (s, e) =>
            {
                OnUpdateProgress(s, e);
                UpdateMessage = e.Message;
                UpdateBar = e.Percent;
                UpdateBarTicker = _updateBarTicker + 1;
                _updateProgress?.Invoke(this, e);
            };
            manager.UpdateProgress += report;
            try
            {
                UpdateSucceeded = await manager.Update(_model, job, image.File.FullName).ConfigureAwait(false);
                NewVersion = job.NewVersion;
                await _model.RefreshStatus(default(StatusInfo)).ConfigureAwait(false);
            }
            finally
            {
                manager.UpdateProgress -= report;
                _updateTimeoutSub.Dispose();
                IsUpdateInProgress = false;
                DoStatusUpdate = following;
            }
        });

        /// <summary>
        /// A fresh token for the next update cycle; the previous one is cancelled.
        /// </summary>
        protected void NewCancellationToken()
        {
            CancellationTokenSource previous = _updateCts;
            _updateCts = new CancellationTokenSource();
            previous?.Cancel();
            previous?.Dispose();
        }

        protected void NewSubscription() => ResetStatusSubscription();

        protected void NewUnbundleSubscription() => ResetUnbundleSubscription();

        protected Task ShowUpdateFirmware() => ShowUpdate(UpdateType.Firmware, available => IsFirmwareUpdateAvailable = available, tip => FirmwareUpdateTooltip = tip);

        protected Task ShowUpdateOptions() => ShowUpdate(UpdateType.Options, available => IsOptionsUpdateAvailable = available, tip => OptionsUpdateTooltip = tip);

        protected Task ShowUpdateIntEt() => ShowUpdate(UpdateType.IntEt, available => IsIntEtUpdateAvailable = available, null);

        /// <summary>
        /// Asks the meter which updates it holds and shows whether one of <paramref name="type"/>
        /// is there.
        /// </summary>
        private async Task ShowUpdate(UpdateType type, Action<bool> setAvailable, Action<string> setTooltip)
        {
            if (_model == null)
            {
                setAvailable(false);
                return;
            }

            string flags = await _model.CheckUpdateStatusFlagsAsync().ConfigureAwait(false);
            bool available = !string.IsNullOrEmpty(flags) && flags.IndexOf(type.ToString(), StringComparison.OrdinalIgnoreCase) >= 0;
            setAvailable(available);
            setTooltip?.Invoke(available ? $"{type} update available" : null);
        }
    }
}
