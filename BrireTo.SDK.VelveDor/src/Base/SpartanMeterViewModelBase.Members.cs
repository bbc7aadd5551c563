using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.ObviRa;
using BrireTo.SDK.ObviRa.Interface;
using BrireTo.SDK.VelveDor.Interface;
using BrireTo.SDK.VelveDor.Utilities;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.VelveDor.Base
{
    /// <summary>
    /// The Spartan meter's settings and variables, its info panel, timers and run state.
    /// </summary>
    public abstract partial class SpartanMeterViewModelBase
    {
        /// <summary>
        /// The meter's connection; set through <see cref="ConnectionManager"/>.
        /// </summary>
        protected ISpartanConnectionManager _connectionManager;

        private JObject _settingsObject;
        private bool _isDebugPanelBle;
        private string _color;
        private Timer _measTimer;

        /// <summary>
        /// The Spartan meter is initialized when the meter view model is.
        /// </summary>
        protected SpartanMeterViewModelBase()
        {
            _initialization = base.Initialization;
            _connectionManager = new SpartanConnectionManager(this);
        }

        /// <summary>
        /// The info panel registrations of the meter.
        /// </summary>
        public PanelInfoRegistry PanelInfoCommand { get; } = new PanelInfoRegistry();

        /// <summary>
        /// The checks the meter's settings view runs.
        /// </summary>
        public SettingsCommandList SettingsList { get; } = new SettingsCommandList();

        public ISpartanConnectionManager ConnectionManager
        {
            get => _connectionManager;
            set => SetProperty(ref _connectionManager, value);
        }

        public ISpartanMeterModel Meter => Model as ISpartanMeterModel;

        /// <summary>
        /// Whether the debug panel talks to the meter over Bluetooth LE.
        /// </summary>
        public bool IsDebugPanelBle
        {
            get => _isDebugPanelBle;
            set => SetProperty(ref _isDebugPanelBle, value);
        }

        /// <summary>
        /// The colour of the meter's alert state.
        /// </summary>
        public string Color
        {
            get => _color;
            set => SetProperty(ref _color, value);
        }

        /// <summary>
        /// The settings kept for the meter: those set last, else those the meter reports.
        /// </summary>
        public async Task<JObject> GetSettingsObject()
        {
            if (_settingsObject != null)
            {
                return _settingsObject;
            }

            ISpartanMeterModel meter = Meter;
            if (meter?.NetComm == null)
            {
                return null;
            }

            JsonResponse response = await meter.NetComm.SendCommand(CommConstants.GET_SETTINGS, CancellationToken.None).ConfigureAwait(false);
            return response?.Success == true ? response.Json as JObject : null;
        }

        public void SetSettingsObject(JObject settings)
        {
            _settingsObject = settings;
        }

        /// <summary>
        /// Sends the variable command (its text already escaped for a query) as the "variable" of
        /// the meter's settings/set request and waits for the answer: OK when the meter took it, a
        /// syntax error when it refused it; null when there is no meter or no answer came.
        /// </summary>
        public Spartan3ProtocolSegment? SetVariable(string command)
        {
            ISpartanMeterModel meter = Meter;
            if (meter?.NetComm == null || string.IsNullOrEmpty(command))
            {
                return null;
            }

            try
            {
                JsonResponse response = Task.Run(() => meter.NetComm.SendCommand(CommConstants.SET_SETTINGS + "?variable=" + command, CancellationToken.None)).GetAwaiter().GetResult();
                if (response == null)
                {
                    return null;
                }

                return new Spartan3ProtocolSegment(
                    response.Success ? Spartan3ResultCodes.OK : Spartan3ResultCodes.SYNTAX_ERROR,
                    response.Json?.ToString());
            }
            catch (Exception ex)
            {
                Log.Error($"Variable command \"{command}\" failed", ex);
                return null;
            }
        }

        protected static string LocalizedString(string key) => Helpers.LocalizedString(key);

        /// <summary>
        /// Shows the colour of the meter's current alert state.
        /// </summary>
        protected void ApplyAlertStateColor() => ShowAlertStateColor(_alertState);

        #region Run state and time

        public override async Task SetTimeProperties(uint seconds, uint microseconds)
        {
            MeterEpoch = seconds;
            Tuple<string, string> times = await GetPcMeterStatusDateTime(seconds, microseconds).ConfigureAwait(false);
            FormattedPcTime = times.Item1;
            FormattedMeterTime = times.Item2;
        }

        public override Task<Tuple<string, string>> GetPcMeterStatusDateTime(uint seconds, uint microseconds) =>
            Task.FromResult(MeterRunStateCommands.FormatPcAndMeterTime(seconds, microseconds));

        public override Task<JObject> SetRunState(int runState) => MeterRunStateCommands.SetRunState(Model, runState);

        public override Task<JsonResponse> SetRunStateAsync(RunState state) => MeterRunStateCommands.SetRunStateAsync(Model, state);

        #endregion

        #region Timers

        /// <summary>
        /// Counts the measurement timer's remaining seconds down once a second, to zero.
        /// </summary>
        protected void SetTimerRemainingTimer()
        {
            Timer timer = new Timer(_ =>
            {
                if (_measTimerRem > 0)
                {
                    MeasTimerRem = _measTimerRem - 1;
                    RaisePropertyChanged(nameof(MeasTimerRem));
                }
            }, null, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(1));
            Interlocked.Exchange(ref _measTimer, timer)?.Dispose();
        }

        /// <summary>
        /// Stops the countdown when the meter no longer runs or the time is up.
        /// </summary>
        protected void CheckRstStTimer()
        {
            if (_runMode != SpartanRunState.Running || _measTimerRem <= 0)
            {
                Interlocked.Exchange(ref _measTimer, null)?.Dispose();
            }
        }

        #endregion

        /// <summary>
        /// Raises the change of every property shown with the display format named by
        /// <paramref name="formatKey"/> (".tsFormat" for "tsFormat"), so its text is made again.
        /// </summary>
        public void NotifyKoProperties(string formatKey)
        {
            string format = formatKey?.TrimStart('.');
            if (string.IsNullOrEmpty(format))
            {
                return;
            }

            foreach (PropertyInfo property in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                string propertyFormat =
                    property.GetCustomAttribute<KoObservableDurationAttribute>()?.format ??
                    property.GetCustomAttribute<KoObservableDateTimeAttribute>()?.format;
                if (string.Equals(propertyFormat, format, StringComparison.Ordinal))
                {
                    RaisePropertyChanged(property.Name);
                }
            }
        }
    }

    /// <summary>
    /// Who wants the meter's info panel: each registration gets every panel update until it is
    /// disposed.
    /// </summary>
    public class PanelInfoRegistry
    {
        private readonly List<Registration> _registrations = new List<Registration>();

        public int Count
        {
            get
            {
                lock (_registrations)
                {
                    return _registrations.Count;
                }
            }
        }

        /// <summary>
        /// Registers <paramref name="subscriber"/>; <paramref name="onUpdate"/> (when given) gets
        /// each update.
        /// </summary>
        public IDisposable RegisterForUpdates(object subscriber, Action<JObject> onUpdate)
        {
            var registration = new Registration(subscriber, onUpdate);
            lock (_registrations)
            {
                _registrations.Add(registration);
            }
            return Disposable.Create(() =>
            {
                lock (_registrations)
                {
                    _registrations.Remove(registration);
                }
            });
        }

        /// <summary>
        /// Hands an update to every registration.
        /// </summary>
        public void Publish(JObject panelInfo)
        {
            Registration[] registrations;
            lock (_registrations)
            {
                registrations = _registrations.ToArray();
            }
            foreach (Registration registration in registrations)
            {
                registration.OnUpdate?.Invoke(panelInfo);
            }
        }

        private sealed class Registration
        {
            public Registration(object subscriber, Action<JObject> onUpdate)
            {
                Subscriber = subscriber;
                OnUpdate = onUpdate;
            }

            public object Subscriber { get; }

            public Action<JObject> OnUpdate { get; }
        }
    }

    /// <summary>
    /// The checks a settings view runs; it may run while all of them last said yes.
    /// </summary>
    public class SettingsCommandList
    {
        private readonly List<IObservable<bool>> _checks = new List<IObservable<bool>>();

        public int Count
        {
            get
            {
                lock (_checks)
                {
                    return _checks.Count;
                }
            }
        }

        public void AddCommands(params IObservable<bool>[] checks)
        {
            lock (_checks)
            {
                _checks.AddRange(checks.Where(c => c != null));
            }
        }

        /// <summary>
        /// True while every check last said yes (and when there are no checks).
        /// </summary>
        public IObservable<bool> CanRun
        {
            get
            {
                IObservable<bool>[] checks;
                lock (_checks)
                {
                    checks = _checks.ToArray();
                }
                return checks.Length == 0
                    ? Observable.Return(true)
                    : checks.CombineLatest(values => values.All(v => v));
            }
        }
    }
}
