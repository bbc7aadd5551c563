/*
 * Runs one meter's daemon and talks to it. The daemon is started with StartDaemonProcess or
 * StartDaemonService; CheckDaemonProcess then connects to its port and pings it, and only on
 * success keeps the channel that Send and every request go through. StartMonitorAsync must come
 * after that check, because Send throws while no channel is held. It stores the caller's callback,
 * which OnEvent invokes when the daemon reports the device "up", after filling in the serial
 * number, features and device type. Close detaches and disposes the channel and cancels a process
 * that is still running. A channel closed by the daemon raises DiedCompletely unless the object
 * was disposed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using BrireTo.SDK.BraviRa.Interface;
using BrireTo.SDK.BraviRa.Models;
using BrireTo.SDK.BraviRa.Utilities;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Utilities;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.BraviRa.Services
{
    /// <summary>
    /// A meter attached to this machine, reached through its daemon on a local port. The daemon
    /// is started as a process (or, for a service, asked to start), then spoken to over a JSON
    /// channel: "monitor" and "unmonitor" follow the device, the daemon reports it with "up" and
    /// "down" events, and requests to the meter travel as <see cref="JsonRequest"/> messages.
    /// </summary>
    public class DaemonConnection : ILDLegConnection, ILogServerStateOwner
    {
        /// <summary>
        /// Matched case-insensitively against the entry's protocol type in SupportsHLD.
        /// </summary>
        private const string LegacyProtocol = "LDLEG";
        /// <summary>
        /// Milliseconds StartDaemonProcess waits to see whether the process ends at once.
        /// </summary>
        private const int StartGrace = 500;
        /// <summary>
        /// CheckDaemonProcess makes up to 10 attempts with a 500 ms pause after each failed one.
        /// That is the "about five seconds" of its summary, plus connect and ping time.
        /// </summary>
        private const int CheckAttempts = 10;
        private const int CheckPause = 500;

        private readonly IJobManager _jobManager;
        private readonly IStartProcess _startProcess;
        private readonly IDaemonFactoryValue _config;
        /// <summary>
        /// Its token goes to every daemon run. Close cancels it only while the process from
        /// StartDaemonProcess is still running, and Dispose disposes it after Close.
        /// </summary>
        private readonly CancellationTokenSource _processCancel = new CancellationTokenSource();
        private readonly ConcurrentDictionary<string, object> _properties = new ConcurrentDictionary<string, object>();
        private readonly ILogFile _log;
        private JsonTcpClient _channel;
        /// <summary>
        /// Set only by StartDaemonProcess; the run started by StartDaemonService is not kept here.
        /// </summary>
        private Task<Tuple<int, string>> _process;
        /// <summary>
        /// Once set, the loop in CheckDaemonProcess does not run, so every later check returns
        /// false without connecting.
        /// </summary>
        private string _startFailure;
        private EventHandler<ConnectionEventArgs> _deviceUp;
        /// <summary>
        /// Number of Send calls in flight, changed only through Interlocked; IsBusy is true while
        /// it is above zero.
        /// </summary>
        private int _busy;
        private bool _supportsHld;
        private bool _isDisposed;

        public DaemonConnection(IJobManager jobManager, IStartProcess startProcess, IDaemonFactoryValue serverConfig)
        {
            _jobManager = jobManager;
            _startProcess = startProcess ?? throw new ArgumentNullException(nameof(startProcess));
            _config = serverConfig ?? throw new ArgumentNullException(nameof(serverConfig));
            // The device string of the known entry when there is one, otherwise the channel name;
            // the log name is built from it.
            Label = serverConfig.Entry?.DeviceString ?? serverConfig.ChannelName;
            _log = TraceLogFile.For("LDLEG " + Label);
        }

        public event EventHandler DiedCompletely;

        #region starting the daemon

        /// <summary>
        /// Starts the daemon process on <paramref name="port"/>. A process that ends at once with
        /// a failure is remembered, so <see cref="CheckDaemonProcess"/> fails.
        /// </summary>
        public async Task StartDaemonProcess(ushort port)
        {
            // The port is appended to the configured command as its last argument, so port 50123
            // gives "{Command} 50123".
            _process = _startProcess.Run($"{_config.Command} {port}", _processCancel.Token);
            // WhenAny completes with whichever task finishes first. A process still running after
            // 500 ms is the normal case and is left alone; only one that already ended has its
            // outcome recorded.
            if (await Task.WhenAny(_process, Task.Delay(StartGrace)).ConfigureAwait(false) == _process)
            {
                RecordStartOutcome(_process);
            }
        }

        /// <summary>
        /// Asks the daemon service to start on <paramref name="port"/>; a service that is already
        /// running there is left as it is.
        /// </summary>
        public async Task StartDaemonService(ushort port)
        {
            if (await Helpers.IsConnectionServerRunning(1, CheckPause, port).ConfigureAwait(false))
            {
                return;
            }
            Task<Tuple<int, string>> run = _startProcess.Run($"{_config.Command} {port}", _processCancel.Token);
            try
            {
                await run.ConfigureAwait(false);
            }
            catch (Exception ex) when (ex is InvalidOperationException || ex is System.ComponentModel.Win32Exception || ex is OperationCanceledException)
            {
                // A run that throws one of these records its message so the later check fails;
                // other exceptions reach the caller.
                _startFailure = ex.Message;
                return;
            }
            RecordStartOutcome(run);
        }

        /// <summary>
        /// Called only with a completed task. A cancelled run matches neither branch, so nothing is
        /// recorded.
        /// </summary>
        private void RecordStartOutcome(Task<Tuple<int, string>> run)
        {
            if (run.IsFaulted)
            {
                _startFailure = run.Exception?.GetBaseException().Message;
            }
            else if (run.Status == TaskStatus.RanToCompletion && run.Result.Item1 != 0)
            {
                // Exit code 2 with output "x" is recorded as "Exit code 2: x".
                _startFailure = $"Exit code {run.Result.Item1}: {run.Result.Item2}";
            }
            if (_startFailure != null)
            {
                _log.LogError($"Daemon {_config.ChannelName} did not start: {_startFailure}");
            }
        }

        /// <summary>
        /// Connects to the started daemon and pings it; false when it failed to start or does not
        /// answer within about five seconds.
        /// </summary>
        public async Task<bool> CheckDaemonProcess()
        {
            for (int attempt = 0; attempt < CheckAttempts && _startFailure == null; attempt++)
            {
                // Each attempt opens a fresh client to the configured port.
                var channel = new JsonTcpClient("127.0.0.1", Task.FromResult(_config.ActualPort));
                try
                {
                    await channel.Initialization.ConfigureAwait(false);
                    if (await Helpers.IsConnectionServerRunning(channel).ConfigureAwait(false))
                    {
                        // The channel is kept only after a successful ping; every other path
                        // disposes it below.
                        Attach(channel);
                        return true;
                    }
                }
                catch (Exception ex) when (ex is SocketException || ex is IOException || ex is InvalidOperationException)
                {
                    _log.LogDebug($"Daemon {_config.ChannelName} not reachable yet: {ex.Message}");
                }
                channel.Dispose();
                await Task.Delay(CheckPause).ConfigureAwait(false);
            }
            return false;
        }

        private void Attach(JsonTcpClient channel)
        {
            _channel = channel;
            _channel.Received += Channel_Received;
            _channel.Disconnected += Channel_Disconnected;
        }

        #endregion

        #region identity and state

        public string Label { get; set; }

        public IDictionary<string, object> Properties => _properties;

        public KnownMeterEntry KnownEntry => _config.Entry;

        public string SerialNumber { get; private set; }

        public string ModelName => MeterType.ToString();

        public DeviceType DeviceType { get; private set; } = DeviceType.Unknown;

        public MeterType MeterType => _config.Entry?.MeterType ?? MeterType.Unknown;

        public string LDIdentifier => $"{Label} ({_config.Entry?.ProtocolType} daemon on port {_config.ActualPort})";

        public TcpClient SafeClient => _channel?.Client;

        public string BackingFile { get; private set; }

        public bool IsConnected => _channel != null && _channel.IsConnected;

        public bool IsBusy => Volatile.Read(ref _busy) > 0;

        public DateTime ConnectTime { get; private set; }

        public SupportedFeaturesFlags SupportedFeatures { get; private set; }

        /// <summary>
        /// True for a meter of the current protocol, and for a legacy meter whose daemon reports
        /// that it speaks the high-level protocol too.
        /// </summary>
        public bool SupportsHLD => !string.Equals(_config.Entry?.ProtocolType, LegacyProtocol, StringComparison.OrdinalIgnoreCase) || _supportsHld;

        public ILogFile LDLegLog => _log;

        public object SubConnectionState() => null;

        public void UpdateConnectTime(DateTime time)
        {
            ConnectTime = time;
        }

        #endregion

        #region monitoring

        public async Task StartMonitorAsync(EventHandler<ConnectionEventArgs> deviceUp)
        {
            // Stored before the request is sent, so an "up" event that arrives while the answer is
            // awaited already reaches the caller.
            _deviceUp = deviceUp;
            JObject answer = await Send(new JObject
            {
                { "command", "monitor" },
                { "device", _config.Entry?.DeviceString },
                { "protocol", _config.Entry?.ProtocolType }
            }, DaemonResponse.DefaultTimeout).ConfigureAwait(false);
            // A null answer means no reply within the timeout.
            if (answer == null)
            {
                throw new TimeoutException($"Daemon {_config.ChannelName} did not take the device {Label}");
            }
            // A missing "backingFile" keeps the earlier value.
            BackingFile = (string)answer["backingFile"] ?? BackingFile;
            // Only a JSON boolean true counts; a string such as "true" leaves the flag false.
            _supportsHld = answer["hld"]?.Type == JTokenType.Boolean && (bool)answer["hld"];
            // An answer that carries an "event" field is handled just as a pushed event would be.
            if (answer["event"] != null)
            {
                OnEvent(answer);
            }
        }

        public async Task StopMonitorAsync()
        {
            // Cleared first, so no "up" callback follows a stop even when the channel is already
            // gone.
            _deviceUp = null;
            if (!IsConnected)
            {
                return;
            }
            try
            {
                // The answer is ignored. An IOException is logged and swallowed, while other
                // exceptions propagate.
                await Send(new JObject { { "command", "unmonitor" }, { "device", _config.Entry?.DeviceString } }, DaemonResponse.DefaultTimeout).ConfigureAwait(false);
            }
            catch (IOException ex)
            {
                _log.LogDebug($"Daemon {_config.ChannelName} gone while stopping: {ex.Message}");
            }
        }

        public async Task Stop()
        {
            await StopMonitorAsync().ConfigureAwait(false);
            // The unmonitor must go out before Close, since Close clears the channel that Send
            // needs.
            Close();
        }

        private void Channel_Received(object sender, JObject message)
        {
            if (message["event"] != null)
            {
                OnEvent(message);
            }
        }

        private void OnEvent(JObject message)
        {
            switch ((string)message["event"])
            {
                case "up":
                    // The serial number comes from the message first, then from an earlier value,
                    // then from the known entry.
                    SerialNumber = (string)message["serial"] ?? SerialNumber ?? _config.Entry?.SerialNumber;
                    // Features and device type are taken only from integer fields and cast to
                    // their enums unchecked.
                    if (message["features"]?.Type == JTokenType.Integer)
                    {
                        SupportedFeatures = (SupportedFeaturesFlags)(int)message["features"];
                    }
                    if (message["deviceType"]?.Type == JTokenType.Integer)
                    {
                        DeviceType = (DeviceType)(int)message["deviceType"];
                    }
                    _deviceUp?.Invoke(this, new ConnectionEventArgs(this)
                    {
                        EventType = ConnectionEventType.LocalDeviceFound,
                        Message = $"Found device {Label}"
                    });
                    break;
                // "down" is only logged; serial number, features and device type keep their
                // values.
                case "down":
                    _log.LogInfo($"Device {Label} reported down");
                    break;
            }
        }

        private void Channel_Disconnected(object sender, EventArgs e)
        {
            _log.LogInfo($"Daemon {_config.ChannelName} closed the channel");
            // Close unsubscribes before disposing the channel. This check covers a disconnect
            // still raised after Dispose has set the flag.
            if (!_isDisposed)
            {
                DiedCompletely?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion

        #region requests

        public async Task<DaemonResponse> MakeRequest(JsonRequest request, int timeout = DaemonResponse.DefaultTimeout, int retries = 0)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }
            DaemonResponse response = null;
            // Negative retries give one attempt; retries 2 gives up to three. The loop stops at
            // the first good response, otherwise the last failure is returned.
            for (int attempt = 0; attempt <= Math.Max(0, retries); attempt++)
            {
                try
                {
                    JObject answer = await Send(request.ToJObject(), timeout).ConfigureAwait(false);
                    response = answer == null ? DaemonResponse.TimedOutResponse() : DaemonResponse.FromReply(answer);
                }
                catch (Exception ex) when (ex is IOException || ex is InvalidOperationException || ex is ObjectDisposedException)
                {
                    // This includes the InvalidOperationException that Send throws when no channel
                    // is held, so a missing channel becomes a failed response, not an exception.
                    response = DaemonResponse.Failed(ex.Message);
                }
                if (response.IsGood)
                {
                    break;
                }
            }
            return response;
        }

        public async Task<IRawResponse> GetExAsync(string query, int timeout, int retries, bool deviceFile = false, bool returnRawResults = false)
        {
            string error = null;
            for (int attempt = 0; attempt <= Math.Max(0, retries); attempt++)
            {
                try
                {
                    JObject answer = await Send(new JObject
                    {
                        { "command", "get" },
                        { "query", query },
                        { "deviceFile", deviceFile },
                        { "raw", returnRawResults }
                    }, timeout).ConfigureAwait(false);
                    if (answer == null)
                    {
                        error = "No answer in time";
                        // Only a timeout or a caught exception leads to another attempt; any
                        // answer, good or bad, returns at once.
                        continue;
                    }
                    DaemonResponse reply = DaemonResponse.FromReply(answer);
                    // A "data" field that is not valid base64 throws a FormatException, which is
                    // caught and retried like a lost answer.
                    byte[] data = answer["data"]?.Type == JTokenType.String ? Convert.FromBase64String((string)answer["data"]) : null;
                    // Raw and device-file queries get the bytes alone; otherwise the reply's
                    // "json" field is returned alongside them.
                    if (returnRawResults || deviceFile)
                    {
                        return new RawResponse { Data = data, Success = reply.IsGood, ErrorMsg = reply.Error };
                    }
                    return new JsonResponse { Data = data, Json = answer["json"], Success = reply.IsGood, ErrorMsg = reply.Error };
                }
                catch (Exception ex) when (ex is IOException || ex is InvalidOperationException || ex is FormatException)
                {
                    error = ex.Message;
                }
            }
            // Reached only after every attempt timed out or threw; the message of the last attempt
            // is kept.
            return new RawResponse { Success = false, Error = LDError.SBCTCPErrorSocketLost, ErrorMsg = error };
        }

        public async Task<IJsonResponse> PostExAsync(HttpContent content, string query)
        {
            try
            {
                // The HTTP content travels as a string in "body"; null content sends a null body.
                string body = content == null ? null : await content.ReadAsStringAsync().ConfigureAwait(false);
                JObject answer = await Send(new JObject { { "command", "post" }, { "query", query }, { "body", body } }, DaemonResponse.DefaultTimeout).ConfigureAwait(false);
                if (answer == null)
                {
                    return new JsonResponse { Success = false, Error = LDError.SBCTCPErrorSocketLost, ErrorMsg = "No answer in time" };
                }
                DaemonResponse reply = DaemonResponse.FromReply(answer);
                return new JsonResponse { Json = answer["json"], Success = reply.IsGood, ErrorMsg = reply.Error };
            }
            catch (Exception ex) when (ex is IOException || ex is InvalidOperationException)
            {
                return new JsonResponse { Success = false, Error = LDError.SBCTCPErrorSocketLost, ErrorMsg = ex.Message };
            }
        }

        private async Task<JObject> Send(JObject message, int timeout)
        {
            // The channel is copied to a local, so a Close during the request does not change the
            // channel this call uses.
            JsonTcpClient channel = _channel ?? throw new InvalidOperationException($"Daemon {_config.ChannelName} is not connected.");
            // The count is raised before the request and lowered in finally, so it drops again
            // after a timeout or an exception.
            Interlocked.Increment(ref _busy);
            try
            {
                return await channel.Request(message, timeout).ConfigureAwait(false);
            }
            finally
            {
                Interlocked.Decrement(ref _busy);
            }
        }

        #endregion

        private void Close()
        {
            // The field is taken and cleared before disposing, so later sends fail at once with
            // InvalidOperationException.
            JsonTcpClient channel = _channel;
            _channel = null;
            if (channel != null)
            {
                channel.Received -= Channel_Received;
                channel.Disconnected -= Channel_Disconnected;
                channel.Dispose();
            }
            if (!_processCancel.IsCancellationRequested && _process != null && !_process.IsCompleted)
            {
                _processCancel.Cancel();
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_isDisposed)
            {
                return;
            }
            // Set before Close so the teardown cannot raise DiedCompletely.
            _isDisposed = true;
            if (disposing)
            {
                Close();
                // Disposed after Close, which may still cancel the source.
                _processCancel.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
