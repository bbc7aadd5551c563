using GalaSoft.MvvmLight.Ioc;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.BraviRa.Interface;
using BrireTo.SDK.VelnoVia.Core;
using BrireTo.SDK.ObviRa.Interface;
using BrireTo.SDK.ObviRa.Utilities;
using BrireTo.SDK.LDTranslateManagerStd.Properties;
using BrireTo.SDK.TelvoTec.Interface;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ReactiveUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using NeoSmart.AsyncLock;
using System.Reactive.Linq;

namespace BrireTo.SDK.ObviRa.Base
{
    /// <summary>
    /// Base meter model for Spartan meters meters.
    /// This class' responsibilities are:
    ///     a) Maintaining model representations of meter files
    ///     b) Maintaining model representations of meter firmware
    ///     c) Maintaining a reactive data point (both raw and converted) for each channel
    /// This class does not have any direct access to the meter, only to the message payloads passed to
    /// it. This model calls methods on the Meter Commands class (ISpartanMeterCommands interface)
    /// to read and write data to the meter.
    /// Model events are further consumed by reactive UI-capable consumers, such as a WPF ViewModel
    /// </summary>
    public abstract partial class SpartanMeterModelBase : MeterModelBase, ISpartanMeterModel
    {
        private Task _initialization;
        private bool _isDisposed;
        private JArray _fileList;
        private bool _suspended;
        private uint _lastCalibration;
        private bool _updatingLiveData;
        private bool _updatingLiveDataLoopRunning;
        private string _hardwareVersion;
        private bool _isSdCardInError;
        private bool _isSdCardPresent;
        private bool _isFirmwareFlashMismatch;
        private string _bleFWVersion;
        private string _driveLetter;
        private bool _isAutoStoreEnabled;
        private CompositeDisposable _disposables;
        private int _activatedCount;
        private AutoResetEvent _resetEvent;
        private int _LiveDataSleepTime;
        private string _statusCommand;
        private string _dfuGuid;
        protected static readonly int TIMEOUT_FOR_SETTINGS_KICKOUT;
        private List<SpartanFileListItem> _fileListCache;
        private SkippingMutex _fileRefreshMutex;
        private DateTime _timeMeterStateSet;
        private int _timesCalled;
        private DateTime _lastTimeThroughLoop;

        public override Task Initialization => _initialization;

        /// <summary>
        /// The Spartan model is initialized when the meter model is.
        /// </summary>
        protected SpartanMeterModelBase()
        {
            _initialization = base.Initialization;
        }

        public override bool IsDisposed
        {
            get => _isDisposed;
            set => this.RaiseAndSetIfChanged(ref _isDisposed, value);
        }

        public JArray FileList
        {
            get => _fileList;
            set => this.RaiseAndSetIfChanged(ref _fileList, value);
        }

        public bool Suspended
        {
            get => _suspended;
            set => this.RaiseAndSetIfChanged(ref _suspended, value);
        }

        public uint LastCalibration
        {
            get => _lastCalibration;
            set => this.RaiseAndSetIfChanged(ref _lastCalibration, value);
        }

        public bool UpdatingLiveData
        {
            get => _updatingLiveData;
            set => this.RaiseAndSetIfChanged(ref _updatingLiveData, value);
        }

        private bool UpdatingLiveDataLoopRunning
        {
            get => _updatingLiveDataLoopRunning;
            set => this.RaiseAndSetIfChanged(ref _updatingLiveDataLoopRunning, value);
        }

        public string HardwareVersion
        {
            get => _hardwareVersion;
            set => this.RaiseAndSetIfChanged(ref _hardwareVersion, value);
        }

        public bool IsSdCardInError
        {
            get => _isSdCardInError;
            set => this.RaiseAndSetIfChanged(ref _isSdCardInError, value);
        }

        public bool IsSdCardPresent
        {
            get => _isSdCardPresent;
            set => this.RaiseAndSetIfChanged(ref _isSdCardPresent, value);
        }

        public bool IsFirmwareFlashMismatch
        {
            get => _isFirmwareFlashMismatch;
            set => this.RaiseAndSetIfChanged(ref _isFirmwareFlashMismatch, value);
        }

        public string BleFWVersion
        {
            get => _bleFWVersion;
            set => this.RaiseAndSetIfChanged(ref _bleFWVersion, value);
        }

        public string DriveLetter
        {
            get => _driveLetter;
            set => this.RaiseAndSetIfChanged(ref _driveLetter, value);
        }

        public bool IsAutoStoreEnabled
        {
            get => _isAutoStoreEnabled;
            set => this.RaiseAndSetIfChanged(ref _isAutoStoreEnabled, value);
        }

        ///////////////////////////////////////////////////////////////////////////////////////////////////
        // METER FILES
        ///////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Updates the node file cache in the background
        /// </summary>
        private void UpdateFileList()
        {
            // Runs on a thread-pool task and is not awaited, so callers return before FileList
            // changes, and exceptions from GetDirectoryFromMeter are not observed here.
            Task.Run(async () =>
            {
                var list = await GetDirectoryFromMeter();
                // FileList is assigned even when the directory read returns null, which clears the
                // previous list; FileListUpdated is published only for a non-null list.
                FileList = list;
                if (list != null)
                {
                    EventAggregator.Instance.Publish(MessageKeys.FileListUpdated);
                }
            });
        }


        /// <summary>
        /// Processes an incoming message
        /// </summary>
        /// <param name="notificationMessage"></param>
        private void ProcessMessage(MessagePayload notificationMessage)
        {
            switch (notificationMessage.MessageName)
            {
                case (ConnectionMessageKeys.OnReportError):
                    // Only the OnMeterReadError payload sets the SD-card error flag; other error
                    // payloads are ignored. The payload is cast to string, so a non-string payload
                    // throws here.
                    if (MessageKeys.OnMeterReadError.Equals((string)notificationMessage.Target))
                    {
                        _log.Debug($"<<<<<<<<<<<<<<<SETTING IS SD CARD IN ERROR from MessageKeys.OnMeterReadError");
                        // Nothing in this class sets the flag back to false.
                        IsSdCardInError = true;
                    }
                    break;
                case (ConnectionMessageKeys.OnReportDetail):
                    // The meter is capable of telling why it may need a reboot
                    if (MessageKeys.OnMeterMayNeedReboot.Equals((string)notificationMessage.Target))
                    {
                        _log.Debug($"<<<<<<<<<<<<<<<SETTING IS SD CARD IN ERROR from MessageKeys.OnMeterMayNeedReboot");
                    }
                    break;
            }
        }

        ///////////////////////////////////////////////////////////////////////////////////////////////////
        // CONSTRUCTOR / DISPOSE
        ///////////////////////////////////////////////////////////////////////////////////////////////////
#pragma warning disable S2696
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConnectedChanged()
        {
            // On disconnect the handler is unsubscribed so meter messages stop reaching this
            // model; reconnecting does not subscribe it again in this method.
            if (!Connected)
            {
                EventAggregator.Instance.UnSubscribeFromDispatcher<MessagePayload>(ProcessMessage);
            }
        }
#pragma warning restore S2696

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // The guard makes Dispose idempotent: a second call does nothing.
            if (!_isDisposed)
            {
                // The backing field is set directly, so no property-changed notification is raised
                // on disposal.
                _isDisposed = true;

                if (disposing)
                {
                    // Disposing _disposables ends the subscriptions registered with it; the
                    // explicit unsubscribe after it also removes the handler if it was subscribed
                    // another way.
                    _disposables.Dispose();
                    EventAggregator.Instance.UnSubscribeFromDispatcher<MessagePayload>(ProcessMessage);
                }
            }
        }

        /// <summary>
        ///     This method is like "OnActivated", but it is manually triggered since spartan-based
        ///     meter models are currently 1:1 with their activation time
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private async void SetupReactiveObjects(CompositeDisposable d)
        {
            // Subscribe and be notified of incoming Meter messages
            if (EventAggregator.Instance != null)
            {
                // The keys are combined with bitwise OR, so MessageKeys values here act as flags
                // and the subscription covers all of them at once.
                var whichKeys =
                    MessageKeys.OnMeterDisconnected |
                    MessageKeys.OnMeterConnectedTimeout |
                    MessageKeys.OnMeterConnectedAndReady |
                    MessageKeys.OnLoweredRTC |
                    MessageKeys.OnDetailChanged |
                    MessageKeys.OnReportError;
                // The subscription is tied to the disposable passed in, so disposing that
                // container ends delivery to ProcessMessage.
                EventAggregator.Instance.Subscribe<MessagePayload>(ProcessMessage, whichKeys).DisposeWith(d);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetUpdatingLiveData(bool updating)
        {
            // UpdatingLiveData can only become true while the loop is running and the meter is
            // connected; a true argument is dropped in any other state.
            UpdatingLiveData = updating && UpdatingLiveDataLoopRunning && Connected;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetUpdatingLiveDataLoopRunning(bool running)
        {
            UpdatingLiveDataLoopRunning = running;
        }

        ///////////////////////////////////////////////////////////////////////////////////////////////////
        // UTILITY COMMANDS
        ///////////////////////////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// A somewhat standard process to do an action that needs to disable and enable live readings etc
        /// </summary>
        /// <param name="onTaskToComplete"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private async void DoDiagnosticTask(Action onTaskToComplete)
        {
            // The live-data state is captured before StartStopLiveReadings toggles it, so it
            // records whether readings must be restarted once the task is done.
            bool isOn = UpdatingLiveData;

            // The diagnostic action runs with live readings toggled off; if they were already off
            // no toggle is made, and the later restart is skipped because isOn is
            // false.
            if (isOn)
            {
                StartStopLiveReadings();
            }

            onTaskToComplete();

            // The two-second pause runs after the action returns; onTaskToComplete is synchronous,
            // so any asynchronous work it starts is not awaited here. Being async void, the caller
            // also cannot await this method or observe its exceptions.
            await Task.Delay(2000);
            // Readings are restarted only when they were running on entry, leaving a meter that
            // was idle idle.
            if (isOn)
            {
                StartStopLiveReadings();
            }
        }
    }
}
