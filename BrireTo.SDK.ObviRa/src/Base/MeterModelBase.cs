/*
 * Models a meter as a reactive object that views bind to, and gives derived classes event,
 * progress and command plumbing. The constructor sets up the derived properties at once. It then
 * starts an asynchronous initialization that waits for the gateway, reads the agency settings,
 * calls SetMeter, copies device and meter type from the connection and only then subscribes to
 * run-state changes. Initialization exposes that task. Run-state reports arrive in
 * MeterRunStateChange1 or MeterRunStateChange2 and are merged into MeterRunState on the main
 * thread. The obsolete GetJSONAsync overloads all end in SendCommandToHldAsync, which reports
 * through a callback.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using ReactiveUI;
using BrireTo.SDK.LorvaDex.MVVM;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.VelnoVia;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.ObviRa.Gateway;
using BrireTo.SDK.LDTranslateManagerStd;
using System.Reactive.Linq;
using System.Reactive.Disposables;

namespace BrireTo.SDK.ObviRa.Base
{
    /// <summary>
    /// A representation of a meter. Also provides all data 
    /// management and command execution interface.
    /// </summary>
    public abstract partial class MeterModelBase : 
        ReactiveObservableBase, IMeterModel
    {
        #region fields
        /// <summary>
        /// Holds the task started by the constructor's Task.Run. Until it completes, the agency
        /// flags, DeviceType, MeterType and the run-state subscriptions may not be in place.
        /// Callers reach it through Initialization.
        /// </summary>
        Task _initialization;
        bool _isDisposed = false;
        /// <summary>
        /// The constructor builds these three helpers. Each recomputes its property whenever its
        /// source properties raise change notifications.
        /// </summary>
        readonly ObservableAsPropertyHelper<bool> _hasFiles;
        readonly ObservableAsPropertyHelper<string> _modelKey;
        readonly ObservableAsPropertyHelper<bool> _isBleConnection;

        string _modelName;
        RunState _meterRunState = RunState.Unknown;
        /// <summary>
        /// These hold incoming run-state reports. Each subscription compares one of them with
        /// MeterRunState and puts it back to Unknown about 500 ms after handling.
        /// </summary>
        RunState _meterRunStateChange1 = RunState.Unknown;
        RunState _meterRunStateChange2 = RunState.Unknown;
        bool _isActiveMeter;
        int _fileCount;
        string _firmwareVersion;
        TaskCompletionSource<string> _firmwareSet;
        string _hldVersion;
        float _rSSI;
        float _battPercent;
        uint _meterRunFlags;
        uint _meterErrorFlags;
        uint _meterLxtFlags;
        uint _meterStatusFlags;
        uint _optionFlags;
        bool _is831;
        bool _is831A;
        bool _is831C;
        bool _isLxT;
        bool _isLxTse;
        bool _isSlm;
        bool _isHvm;
        bool _isHvm100;
        bool _isHvm200;
        bool _isIntEt;
        bool _isSpartan;
        bool _isSpartan730;
        bool _isSpartanX21;
        bool _isDosimeter;
        bool _cancelUpdate;
        bool _suspendStatus;
        JObject _systemPropsJson;
        JObject _measPropsJson;
        JObject _statusJson;
        JObject _panelInfoJson;
        ILDConnection _connection;
        ILDConnection _savedConnection;
        ConnectionType _lastConnectionType = ConnectionType.None;
        DeviceType _deviceType = DeviceType.None;
        MeterType _meterType = MeterType.Unknown;
        string _serialNumber;
        bool _isViewOpen;
        ICommAdapter _commAdapter;
        bool _isAgencySupportEnabled;
        bool _isFirmwareAgencyApproved;
        Agency _agency = Agency.Default;
        private IObservable<ConnectionChangedInfo> _connectionChanged;
        string _statusUpdateFunc;
        bool _showDebug;
        string _devicePanelParent;
        bool _isFileListUpdateNeeded;
        bool _isDataReset;
        bool _isDataStored;
        bool _isDataUnsaved;
        bool _isDataWaiting;
        string _classAndKey;
        #endregion

        public virtual Task Initialization => _initialization;

        public event EventHandler<ProgressEventArgs> UpdateProgress;
        public event AsyncEventHandler<HandleRequestFailureEventArgs> HandleFailure;

        /// <summary>
        /// Holds the run-state subscriptions. It is created once, at the end of initialization, and
        /// is disposed and set to null in the IsDisposed setter when the activation count reaches
        /// zero.
        /// </summary>
        CompositeDisposable _disposables;
        protected ILogFile _log;
        /// <summary>
        /// Counts activations: setting IsDisposed to false adds one and setting it to true removes
        /// one.
        /// </summary>
        int _activatedCount;
        /// <summary>
        /// 1024 * 100 = 102400 bytes per block.
        /// </summary>
        public const int MAX_BLOCK_SIZE = 1024 * 100; //max block sent to/from meter
        public const int TIMEOUT_CNT = 20;
        public int fileDownloadStatus;
        protected bool _cancelDownloadInProgress;  // set to true until the next command is sent to meter
        public event EventHandler<AudioStreamKillCause> AudioStreamEnded;
        public abstract Task GetAllProperties();
        public abstract Task<JObject> GetProperties(PropSetType propSet);
        public abstract Task ToggleMeterRunState(int option);
        bool _streamingAudio;
        int _streamingAudioResiliance;
        public LDCookie _sessionCookie;
        bool _meterIsStreamingAudio;
        RefreshSettingsFlags _flagRefreshSettings;
        bool _interfaceOpen;
        string _preamp;

        #region constructors
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected MeterModelBase(ILDConnection conn, ILogProvider logProvider)
        {
            // The log is created first because the initialization task and the IsDisposed setter
            // both write to it.
            _log = CreateModelLog(logProvider);

            // For example, a FileCount of 3 gives HasFiles true, and 0 or any negative count gives
            // false.
            _hasFiles = this.WhenAnyValue(x => x.FileCount)
                .Select(x => x > 0)
                .ToProperty(this, x => x.HasFiles);

            // The key is the prefix, then the DeviceType enum name from ToString, then the serial.
            // A null SerialNumber adds nothing, so the key ends with the device type name. A new
            // key is emitted when either source changes.
            _modelKey = this.WhenAnyValue(
                x => x.DeviceType,
                x => x.SerialNumber,
                (dt, sn) => ModelConstants.MeterModelKeyPrefix + dt.ToString() + sn)
                .ToProperty(this, x => x.ModelKey);

            // The value is true only for a BLE connection and false for every other type,
            // including None.
            _isBleConnection = this.WhenAnyValue(
                x => x.LastConnectionType)
                .Select(x => x == ConnectionType.BLE)
                .ToProperty(this, x => x.IsBleConnection);

            // Task.Run returns at once, so the constructor does not wait. Derived constructors can
            // run while this work is still pending, and an exception inside it surfaces only when
            // Initialization is awaited or observed.
            _initialization = Task.Run(async () =>
            {
                _log.PerfStartTick();

                // Hack around "Null" in the firmware.
                var ser = conn?.SerialNumber;
                // A null connection leaves ser null. A serial of "Null " trims to "Null" and is
                // treated as missing. The comparison is ordinal and case-sensitive, so "null" is
                // kept.
                if (ser != null && ser.Trim() == "Null")
                    ser = null;

                // Coupling to gateway necessary for now:
                var gateway = await GatewayFactory.GetGatewayAsync();

                // The gateway's own initialization is awaited before its ConfigurationHandler is
                // read below.
                await gateway.Initialization;

                // The "== true" makes a missing Profile count as false. Both agency fields are
                // written directly, so no change notification is raised for them.
                _isAgencySupportEnabled = gateway.ConfigurationHandler.Profile?.IsAgencySupportEnabled == true;
                _log.LogInfo($"  _isAgencySupportEnabled = {_isAgencySupportEnabled}");
                // A null Gateway gives a null int?, which never equals the enum value, so the flag
                // is false.
                _isFirmwareAgencyApproved = gateway.ConfigurationHandler.Gateway?.CaseyAgency == (int)Agency.CaliforniaNRRL;
                _log.LogInfo($"  _isFirmwareAgencyApproved = {_isFirmwareAgencyApproved}");

                // SetMeter receives the cleaned serial, not conn.SerialNumber.
                await SetMeter(gateway, this, conn, ser, logProvider);

                // With a null connection, both types keep their current values. DeviceType is
                // written to its field, while MeterType goes through its notifying setter.
                _deviceType = conn?.DeviceType ?? _deviceType;
                MeterType = conn?.MeterType ?? _meterType;

                // The subscriptions are created last, so run-state merging is off until
                // initialization succeeds. If an earlier await throws, _disposables stays null and
                // a later deactivation only logs the never-activated error.
                _disposables = new CompositeDisposable();

                SubscribeToRunStateChanges(_disposables);

                _log.PerfStopTick();
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LogFirmwareVersion(string version)
        {
            _log.LogInfo($"ValidateFirmwareVersion: y:[{version}]");
        }
        #endregion

        #region M.VM properties
        /// <summary>
        /// Reference-counts activation. False increments the count and true decrements it, and the
        /// subscriptions are disposed only on the decrement that reaches zero. For example, false,
        /// false, true, true gives counts 1, 2, 1 and 0, and disposal happens on the second true.
        /// </summary>
        public virtual bool IsDisposed
        {
            get => _isDisposed;
            set
            {
                _log.PerfTick();
                // Before initialization creates _disposables, a false is not counted and a true
                // only logs. The same holds after disposal has set the field back to null.
                if (_disposables == null)
                {
                    if (value)
                        _log.LogError("Model is being deactivated yet was never activated!  This can result in a memory leak.");
                }
                else if (value)
                {
                    if (--_activatedCount == 0)
                    {
                        _log.LogDebug("Deactivating model; activation count went to zero.");
                        _disposables.Dispose();
                        _disposables = null;
                    }
                    else if (_activatedCount < 0)
                    {
                        _log.LogError("Activation stack error!  This can result in a memory leak.");
                    }
                    else
                    {
                        _log.LogDebug($"Model deactivated but activation count still at [{_activatedCount}].");
                    }
                }
                else
                {
                    ++_activatedCount;  // first activator gets it to 1.
                }

                _log.PerfTick();
            }
        }
        public bool HasFiles => _hasFiles.Value;
        public virtual string ModelKey => _modelKey.Value;
        public bool IsBleConnection => _isBleConnection.Value;
        /// <summary>
        /// The setter delegates to SetMeterModelName instead of setting the field here.
        /// </summary>
        public string ModelName { get => _modelName; set => SetMeterModelName(value, this); }
        public RunState MeterRunState { get => _meterRunState; set => RaiseAndSetIfChanged(ref _meterRunState, value); }
        public RunState MeterRunStateChange1 { get => _meterRunStateChange1; set => RaiseAndSetIfChanged(ref _meterRunStateChange1, value); }
        public RunState MeterRunStateChange2 { get => _meterRunStateChange2; set => RaiseAndSetIfChanged(ref _meterRunStateChange2, value); }
        public bool IsActiveMeter { get => _isActiveMeter; set => RaiseAndSetIfChanged(ref _isActiveMeter, value); }
        public int FileCount { get => _fileCount; set => RaiseAndSetIfChanged(ref _fileCount, value); }
        public string FirmwareVersion { get => _firmwareVersion; set => RaiseAndSetIfChanged(ref _firmwareVersion, value); }
        /// <summary>
        /// This is null while _firmwareSet is unassigned; the null-conditional access returns null
        /// instead of throwing.
        /// </summary>
        public Task<string> FirmwareVersionTask => _firmwareSet?.Task;
        public string HldVersion { get => _hldVersion; set => RaiseAndSetIfChanged(ref _hldVersion, value); }
        public float RSSI { get => _rSSI; set => RaiseAndSetIfChanged(ref _rSSI, value); }
        public float BatteryPercent { get => _battPercent; set => RaiseAndSetIfChanged(ref _battPercent, value); }
        public uint MeterRunFlags { get => _meterRunFlags; set => RaiseAndSetIfChanged(ref _meterRunFlags, value); }
        public uint MeterErrorFlags { get => _meterErrorFlags; set => RaiseAndSetIfChanged(ref _meterErrorFlags, value); }
        public uint MeterLxTFlags { get => _meterLxtFlags; set => RaiseAndSetIfChanged(ref _meterLxtFlags, value); }
        public uint MeterStatusFlags { get => _meterStatusFlags; set => RaiseAndSetIfChanged(ref _meterStatusFlags, value); }
        public uint OptionFlags { get => _optionFlags; set => RaiseAndSetIfChanged(ref _optionFlags, value); }
        public bool Is831 { get => _is831; set => RaiseAndSetIfChanged(ref _is831, value); }
        public bool Is831A { get => _is831A; set => RaiseAndSetIfChanged(ref _is831A, value); }
        public bool Is831C { get => _is831C; set => RaiseAndSetIfChanged(ref _is831C, value); }
        public bool IsLxT { get => _isLxT; set => RaiseAndSetIfChanged(ref _isLxT, value); }
        public bool IsLxTse { get => _isLxTse; set => RaiseAndSetIfChanged(ref _isLxTse, value); }
        public bool IsSlm { get => _isSlm; set => RaiseAndSetIfChanged(ref _isSlm, value); }
        public bool IsHvm { get => _isHvm; set => RaiseAndSetIfChanged(ref _isHvm, value); }
        public bool IsHvm100 { get => _isHvm100; set => RaiseAndSetIfChanged(ref _isHvm100, value); }
        public bool IsHvm200 { get => _isHvm200; set => RaiseAndSetIfChanged(ref _isHvm200, value); }
        public bool IsIntEt { get => _isIntEt; set => RaiseAndSetIfChanged(ref _isIntEt, value); }
        public bool IsSpartan { get => _isSpartan; set => RaiseAndSetIfChanged(ref _isSpartan, value); }
        public bool IsSpartan730 { get => _isSpartan730; set => RaiseAndSetIfChanged(ref _isSpartan730, value); }
        public bool IsSpartanX21 { get => _isSpartanX21; set => RaiseAndSetIfChanged(ref _isSpartanX21, value); }
        public bool IsDosimeter { get => _isDosimeter; set => RaiseAndSetIfChanged(ref _isDosimeter, value); }
        public bool CancelUpdate { get => _cancelUpdate; set => RaiseAndSetIfChanged(ref _cancelUpdate, value); }
        public bool SuspendStatus { get => _suspendStatus; set => RaiseAndSetIfChanged(ref _suspendStatus, value); }
        public JObject SystemPropsJson { get => _systemPropsJson; set => RaiseAndSetIfChanged(ref _systemPropsJson, value); }
        public JObject MeasPropsJson { get => _measPropsJson; set => RaiseAndSetIfChanged(ref _measPropsJson, value); }
        public JObject StatusJson { get => _statusJson; set => RaiseAndSetIfChanged(ref _statusJson, value); }
        public JObject PanelInfoJson { get => _panelInfoJson; set => RaiseAndSetIfChanged(ref _panelInfoJson, value); }
        public bool IsViewOpen { get => _isViewOpen; set => RaiseAndSetIfChanged(ref _isViewOpen, value); }
        /// <summary>
        /// Dispose releases only Connection; SavedConnection is left as it is.
        /// </summary>
        public ILDConnection Connection { get => _connection; set => RaiseAndSetIfChanged(ref _connection, value); }
        public ILDConnection SavedConnection { get => _savedConnection; set => RaiseAndSetIfChanged(ref _savedConnection, value); }
        public ConnectionType LastConnectionType { get => _lastConnectionType; set => RaiseAndSetIfChanged(ref _lastConnectionType, value); }
        public DeviceType DeviceType { get => _deviceType; set => RaiseAndSetIfChanged(ref _deviceType, value); }
        public MeterType MeterType { get => _meterType; set => RaiseAndSetIfChanged(ref _meterType, value); }
        public string SerialNumber { get => _serialNumber; set => RaiseAndSetIfChanged(ref _serialNumber, value); }
        public ICommAdapter CommAdapter { get => _commAdapter; set => RaiseAndSetIfChanged(ref _commAdapter, value); }
        public bool IsAgencySupportEnabled { get => _isAgencySupportEnabled; set => RaiseAndSetIfChanged(ref _isAgencySupportEnabled, value); }
        public bool IsFirmwareAgencyApproved { get => _isFirmwareAgencyApproved; set => RaiseAndSetIfChanged(ref _isFirmwareAgencyApproved, value); }
        public Agency Agency { get => _agency; set => RaiseAndSetIfChanged(ref _agency, value); }
        /// <summary>
        /// The setter is private, so only this class can replace the stream.
        /// </summary>
        public IObservable<ConnectionChangedInfo> ConnectionChanged { get => _connectionChanged; private set => RaiseAndSetIfChanged(ref _connectionChanged, value); }
        /// <summary>
        /// The value is read from the local clock on every access and never cached.
        /// </summary>
        public DateTime PcTime => DateTime.Now;
        public string StatusUpdateFunc { get => _statusUpdateFunc; set => RaiseAndSetIfChanged(ref _statusUpdateFunc, value); }
        public bool ShowDebug { get => _showDebug; set => RaiseAndSetIfChanged(ref _showDebug, value); }
        public string DevicePanelParent { get => _devicePanelParent; set => RaiseAndSetIfChanged(ref _devicePanelParent, value); }
        public bool IsFileListUpdateNeeded { get => _isFileListUpdateNeeded; set => RaiseAndSetIfChanged(ref _isFileListUpdateNeeded, value); }
        public bool IsDataReset { get => _isDataReset; set => RaiseAndSetIfChanged(ref _isDataReset, value); }
        public bool IsDataStored { get => _isDataStored; set => RaiseAndSetIfChanged(ref _isDataStored, value); }
        public bool IsDataUnsaved { get => _isDataUnsaved; set => RaiseAndSetIfChanged(ref _isDataUnsaved, value); }
        public bool IsDataWaiting { get => _isDataWaiting; set => RaiseAndSetIfChanged(ref _isDataWaiting, value); }
        public string ClassAndKey { get => _classAndKey; set => RaiseAndSetIfChanged(ref _classAndKey, value); }
        #endregion

        #region Functions
        private void SubscribeToRunStateChanges(CompositeDisposable d)
        {
            // Emits (MeterRunStateChange1, MeterRunState) pairs and drops a pair equal to the
            // previous one. The handler runs on the main-thread scheduler, so its writes to
            // MeterRunState happen there. Because MeterRunState is also watched, each write
            // re-enters this handler with a new pair.
            d.Add(this
                .WhenAnyValue(x => x.MeterRunStateChange1, x => x.MeterRunState)
                .DistinctUntilChanged()
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(async x =>
                {
                    // The pair is read as report, then current state. A report opposite to the
                    // current state becomes a transitional state, and a report that confirms a
                    // transitional state settles it. PowerUp, Sleep and Unknown reports change
                    // nothing.
                    switch (x.Item1)
                    {
                        case RunState.Start:
                            if (x.Item2 == RunState.Stop)
                            {
                                // For example, a Start report while the state is Stop gives
                                // StopStart. The re-emitted pair (Start, StopStart) matches no
                                // branch, so the state stays StopStart.
                                MeterRunState = RunState.StopStart;
                            }
                            break;

                        case RunState.Stop:
                            if (x.Item2 == RunState.Start)
                            {
                                MeterRunState = RunState.StartStop;
                            }
                            else if (x.Item2 == RunState.StopStart)
                            {
                                // A Stop report while the state is StopStart returns it to
                                // Unknown. This branch exists only in this first subscription.
                                MeterRunState = RunState.Unknown;
                            }
                            break;

                        case RunState.PowerUp:
                            break;

                        case RunState.Sleep:
                            break;

                        case RunState.StartStop:
                            if (x.Item2 == RunState.Stop)
                            {
                                MeterRunState = RunState.Stop;
                            }
                            break;

                        case RunState.StopStart:
                            if (x.Item2 == RunState.Start)
                            {
                                MeterRunState = RunState.Start;
                            }
                            break;

                        case RunState.Unknown:
                            break;
                    }

                    // Every handled pair, including pairs caused by this handler's own writes,
                    // schedules its own reset 500 ms later. The reset emits (Unknown, state),
                    // which matches no branch.
                    await Task.Delay(500);
                    MeterRunStateChange1 = RunState.Unknown;
                }));

            // Works the same way for MeterRunStateChange2, except that a Stop report while in
            // StopStart leaves MeterRunState unchanged. Both subscriptions fire on every
            // MeterRunState change because both watch it.
            d.Add(this
                .WhenAnyValue(x => x.MeterRunStateChange2, x => x.MeterRunState)
                .DistinctUntilChanged()
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(async x =>
                {
                    switch (x.Item1)
                    {
                        case RunState.Start:
                            if (x.Item2 == RunState.Stop)
                            {
                                MeterRunState = RunState.StopStart;
                            }
                            break;

                        case RunState.Stop:
                            if (x.Item2 == RunState.Start)
                            {
                                MeterRunState = RunState.StartStop;
                            }
                            break;

                        case RunState.PowerUp:
                            break;

                        case RunState.Sleep:
                            break;

                        case RunState.StartStop:
                            if (x.Item2 == RunState.Stop)
                            {
                                MeterRunState = RunState.Stop;
                            }
                            break;

                        case RunState.StopStart:
                            if (x.Item2 == RunState.Start)
                            {
                                MeterRunState = RunState.Start;
                            }
                            break;

                        case RunState.Unknown:
                            break;
                    }

                    await Task.Delay(500);
                    MeterRunStateChange2 = RunState.Unknown;
                }));
        }

        private void LogRunStateChange(string state)
        {
            _log.LogInfo($"MeterRunState: y:[{state}]");
        }

        private void LogRunStateReset(RunState state)
        {
            _log.LogInfo($"MeterRunState: Resetting to Unknown.  z:[{state}]");
        }

        /// <summary>
        /// Replaces the process-wide ServicePointManager callback, so every request going through
        /// ServicePointManager in the process is affected, not only this model's. A certificate is
        /// then accepted only when SslPolicyErrors is None.
        /// </summary>
        public void IgnoreBadCertificates()
        {
            ServicePointManager.ServerCertificateValidationCallback =
                (sender, certificate, chain, errors) => errors == SslPolicyErrors.None;
        }

        /// <summary>
        /// The value is a plain field with no change notification, unlike MeterIsStreamingAudio.
        /// </summary>
        public bool StreamingAudio
        {
            get => _streamingAudio;
            set => _streamingAudio = value;
        }

        public RefreshSettingsFlags flagRefreshSettings
        {
            get => _flagRefreshSettings;
            set => _flagRefreshSettings = value;
        }

        public bool MeterIsStreamingAudio
        {
            get => _meterIsStreamingAudio;
            set => RaiseAndSetIfChanged(ref _meterIsStreamingAudio, value);
        }

        public bool InterfaceOpen
        {
            get => _interfaceOpen;
            set => RaiseAndSetIfChanged(ref _interfaceOpen, value);
        }

        public string Preamp
        {
            get => _preamp;
            set => RaiseAndSetIfChanged(ref _preamp, value);
        }

        public void KillAudioStream(AudioStreamKillCause cause)
        {
            _log.LogInfo($"Audio stream killed, cause = {cause} : {GetWhereString(2)}");
            // StreamingAudio is cleared before AudioStreamEnded is raised, so handlers already see
            // false.
            StreamingAudio = false;
            AudioStreamEnded?.Invoke(this, cause);
        }

        /// <summary>
        /// Obsolete with error set to true makes calls from ordinary code fail to compile. These
        /// overloads may still call one another because obsolete members can use other obsolete
        /// members.
        /// </summary>
        [Obsolete("Please use SendCommand or SendCommandAsync instead.", true)]
        protected void GetJSONAsync(string command, string key, Action<JObject> successCallback)
        {
            GetJSONAsync(command, key, successCallback, null);
        }

        [Obsolete("Please use SendCommand or SendCommandAsync instead.", true)]
        protected void GetJSONAsync(string command, string key, Action<JObject> successCallback, Action<LDError, string> failCallback)
        {
            SendCommandToHldAsync(command, (data, err) =>
            {
                // On any error, failCallback gets the code and the data is not parsed. The
                // callback is null-conditional, so without a failCallback the failure is dropped
                // silently.
                if (err != LDError.Success)
                {
                    failCallback?.Invoke(err, $@"{command} failed in GetJSONAsync.ResponseCallback");
                    return;
                }

                // The response bytes are decoded as UTF-8 and looked up by key. A null result is
                // reported as HttpLdKeyNotFound.
                JObject json = Encoding.UTF8.GetString(data).ToNetPrimitivesObject(key);
                if (json != null)
                {
                    successCallback?.Invoke(json);
                }
                else
                {
                    failCallback?.Invoke(LDError.HttpLdKeyNotFound, $@"{command} failed in GetJSONAsync.ResponseCallback");
                }
            });
        }

        [Obsolete("Please use SendCommand or SendCommandAsync instead.", true)]
        protected void GetJSONAsync(string ipAddress, int port, string command, string key, Action<JObject> successCallback) => GetJSONAsync(ipAddress, port, command, key, successCallback, null);
        
        /// <summary>
        /// ipAddress and port are not passed on; the request goes to the model's IpAddress and
        /// Port.
        /// </summary>
        [Obsolete("Please use SendCommand or SendCommandAsync instead.", true)]
        protected void GetJSONAsync(string ipAddress, int port, string command, string key, Action<JObject> successCallback, Action<LDError, string> failCallback)
        {
            GetJSONAsync(command, key, successCallback, failCallback);
        }

        [Obsolete("Please use SendCommand or SendCommandAsync instead.", true)]
        private void SendCommandToHldAsync(string cmd, Action<byte[], LDError> responseCallback)
        {
            // The request is a POST to the model's IpAddress and Port, sent over plain HTTP.
            var request = WebRequest.Create("http://" + IpAddress + ":" + Port);
            request.Method = "POST";
            request.ContentType = "text/json";

            _log.LogInfo($"HLD send command: {cmd}");

            // The trace line decodes the bytes before CheckSum runs, so it shows the message as it
            // was before checksum handling.
            string traceInfo = GetJsonMessage(cmd, "meterSN");
            byte[] byteArray = Encoding.UTF8.GetBytes(traceInfo);
            _log.LogTrace($"HLD request: {Encoding.UTF8.GetString(byteArray)}.");

            // Calculate CheckSum value and put into byteArray
            byteArray = CheckSum(byteArray);

            try
            {
                // Failures are handled in three nested stages, each with its own error code.
                // Starting the request falls back to HttpLdNoResponse, getting and writing the
                // stream to SBCTCPErrorSocketLost, and the response to HttpLdNoResponse. In every
                // stage, an inner SocketException is converted with
                // ConvertSocketExceptionToLDError instead.
                request.BeginGetRequestStream(async (arg) =>
                {
                    try
                    {
                        Stream dataStream = request.EndGetRequestStream(arg);

                        // The body is fully written and the stream closed before the response is
                        // requested.
                        await dataStream.WriteAsync(byteArray, 0, byteArray.Length);
                        dataStream.Close();

                        request.BeginGetResponse((asyncResult) =>
                        {
                            try
                            {
                                WebResponse response = request.EndGetResponse(asyncResult);
                                // byteArray is reused for the response body, so Success carries
                                // the response bytes. Failure callbacks pass whatever byteArray
                                // holds at that point, normally the checksummed request.
                                byteArray = ReadEntireContent(response);
                                response.Close();
                                responseCallback(byteArray, LDError.Success);
                                return;
                            }
                            catch (ObjectDisposedException)
                            {
                                // ignore.
                            }
                            catch (Exception ex1)
                            {
                                if (ex1.InnerException is SocketException se)
                                {
                                    // The return prevents the fallback callback below from firing
                                    // a second time.
                                    responseCallback(byteArray, se.ConvertSocketExceptionToLDError());
                                    return;
                                }
                                if (TranslateManager.CurrentLanguageToken != TranslateManager.English)
                                {
                                    _log.LogError($"Exception receiving http response from HLD: {ex1.Message}");
                                }
                            }
                            responseCallback(byteArray, LDError.HttpLdNoResponse);
                        }, null);
                        // Returning once the response stage has started keeps
                        // SBCTCPErrorSocketLost for request-stage failures only.
                        return;
                    }
                    catch (InvalidOperationException)
                    {
                        // ignore.
                    }
                    catch (Exception ex1)
                    {
                        if (ex1.InnerException is SocketException se)
                        {
                            responseCallback(byteArray, se.ConvertSocketExceptionToLDError());
                            return;
                        }
                        if (TranslateManager.CurrentLanguageToken != TranslateManager.English)
                        {
                            _log.LogError($"Exception sending http request to HLD: {ex1.Message}");
                        }
                    }
                    responseCallback(byteArray, LDError.SBCTCPErrorSocketLost);
                }, null);
            }
            catch (InvalidOperationException)
            {
                // ignore
            }
            catch (Exception ex)
            {
                if (ex.InnerException is SocketException se)
                {
                    responseCallback(byteArray, se.ConvertSocketExceptionToLDError());
                    return;
                }
                if (TranslateManager.CurrentLanguageToken != TranslateManager.English)
                {
                    _log.LogError($"Exception receiving http response from HLD: {ex.Message}");
                }
                responseCallback(byteArray, LDError.HttpLdNoResponse);
            }
        }

        /// <summary>
        /// Both hooks are empty by default, and overriding them is optional for derived meter
        /// classes.
        /// </summary>
        protected virtual void SetMeterProperties()
        {
        }
        protected virtual void SetModelProperties()
        {
        }
        protected virtual void OnUpdateProgress(object sender, ProgressEventArgs e)
        {
            // The handler is copied first, so an unsubscribe between the null check and the call
            // cannot leave a null delegate.
            var h = UpdateProgress;
            // The percentage is computed in double before truncating to int. For example, 50 of
            // 200 gives 25.0 and is reported as 25, and 199 of 200 gives 99.5 and is reported as
            // 99. Total must be non-zero for a meaningful value.
            var percent = (double)e.Count / e.Total * 100;

            // While a cancel is pending, 100 is reported whatever Count is, so listeners treat the
            // transfer as finished.
            if (_cancelDownloadInProgress)
            {
                // true means cancel confirmed; just report as 100%
                h?.Invoke(this, new ProgressEventArgs(100));
                return;
            }

            h?.Invoke(this, new ProgressEventArgs((int)percent));
        }
        protected override void Dispose(bool disposing)
        {
            // Connection is disposed before base cleanup; a null Connection is skipped.
            Connection?.Dispose();
            base.Dispose(disposing);
        }
        #endregion
    }
}
