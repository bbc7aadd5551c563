using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reactive.Disposables;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BrireTo.SDK.BraviRa.Utilities;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.ObviRa.Connection;
using BrireTo.SDK.ObviRa.Gateway;

namespace BrireTo.SDK.ObviRa.Base
{
    /// <summary>
    /// The model's set-up: how it is made, registered with the gateway, activated and told who the
    /// meter is.
    /// </summary>
    public abstract partial class MeterModelBase
    {
        private ILogProvider _logProvider;
        private TcpConnection _meterConnection;
        private bool _isActivated;

        /// <summary>
        /// A model with no connection yet; it gets one through <see cref="MeterConnection"/> or
        /// <see cref="Connection"/>.
        /// </summary>
        protected MeterModelBase()
            : this(null, null)
        {
        }

        private ILogFile CreateModelLog(ILogProvider logProvider)
        {
            _logProvider = logProvider;
            return logProvider?.CreateLog(GetType().Name) ?? TraceLogFile.For(GetType().Name);
        }

        /// <summary>
        /// The log provider the model writes through; setting it opens the model's log there.
        /// </summary>
        public ILogProvider LogProvider
        {
            get => _logProvider;
            set
            {
                _logProvider = value;
                if (value != null)
                    _log = value.CreateLog(GetType().Name);
            }
        }

        /// <summary>
        /// The TCP connection the model made itself; it is the model's <see cref="Connection"/> too.
        /// </summary>
        public TcpConnection MeterConnection
        {
            get => _meterConnection;
            set
            {
                RaiseAndSetIfChanged(ref _meterConnection, value);
                Connection = value;
            }
        }

        /// <summary>
        /// Whether a view shows the model now.
        /// </summary>
        public bool IsActivated
        {
            get => _isActivated;
            set => RaiseAndSetIfChanged(ref _isActivated, value);
        }

        /// <summary>
        /// The meter's address, from the connection's meter entry.
        /// </summary>
        public string IpAddress => Connection?.KnownEntry?.IpAddress;

        /// <summary>
        /// The port of the meter's server, from the connection's meter entry; 0 without one.
        /// </summary>
        public int Port => Connection?.KnownEntry?.Port ?? 0;

        /// <summary>
        /// Waits for the model's initialization, then adds each subscription made on the model to
        /// <paramref name="d"/>, which ends them when disposed.
        /// </summary>
        protected async Task ActivationChange(CompositeDisposable d, params Func<MeterModelBase, IDisposable>[] subscriptions)
        {
            if (d == null)
                throw new ArgumentNullException(nameof(d));

            if (Initialization != null)
                await Initialization;

            foreach (var subscribe in subscriptions ?? Array.Empty<Func<MeterModelBase, IDisposable>>())
                d.Add(subscribe(this));
        }

        /// <summary>
        /// On activation the status updates resume and the meter's properties are read again; on
        /// deactivation the status updates pause.
        /// </summary>
        protected virtual async void Initialized(bool isActivated)
        {
            SuspendStatus = !isActivated;
            if (!isActivated || Connection == null)
                return;

            try
            {
                await GetAllProperties();
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        /// <summary>
        /// The firmware counts as agency approved when agency support is on and the meter's agency
        /// is the one the gateway's firmware is approved under.
        /// </summary>
        protected virtual async void AgencyChanged(Agency agency)
        {
            try
            {
                var gateway = await GatewayFactory.GetGatewayAsync();
                await gateway.Initialization;
                IsFirmwareAgencyApproved = IsAgencySupportEnabled
                                           && agency != Agency.Default
                                           && gateway.ConfigurationHandler.Gateway?.CaseyAgency == (int)agency;
                _log.LogInfo($"Agency changed to {agency}; firmware approved = {IsFirmwareAgencyApproved}");
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        /// <summary>
        /// Asks the meter who it is and applies the reply; the connection's device and meter types
        /// are taken when it knows them.
        /// </summary>
        public virtual async Task DeviceLookUp()
        {
            var response = await CallSdkAsync("GetDeviceInfo");
            if (response.Success && response.Json is JObject info)
                await ParseJson(info);

            if (Connection != null)
            {
                if (Connection.DeviceType != DeviceType.Unknown)
                    DeviceType = Connection.DeviceType;
                if (Connection.MeterType != MeterType.Unknown)
                    MeterType = Connection.MeterType;
            }
        }

        /// <summary>
        /// Gives the model its connection, serial number and model name, and adds it to the gateway.
        /// Values the connection does not have leave the model's as they are.
        /// </summary>
        protected static Task SetMeter(MeterGateway gateway, MeterModelBase model, ILDConnection conn, string serialNumber, ILogProvider logProvider)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            if (conn != null)
            {
                model.Connection = conn;
                if (!string.IsNullOrWhiteSpace(conn.ModelName))
                    model.ModelName = conn.ModelName;
            }
            if (serialNumber != null)
                model.SerialNumber = serialNumber;
            if (logProvider != null)
                model._logProvider = logProvider;

            gateway?.AddMeter(model);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Sets the model name (trimmed) and the class-and-key text that names the model in logs.
        /// </summary>
        private static void SetMeterModelName(string name, MeterModelBase model)
        {
            model.RaiseAndSetIfChanged(ref model._modelName, name?.Trim(), nameof(ModelName));
            model.ClassAndKey = $"{model.GetType().Name}:{model._modelName}";
        }

        /// <summary>
        /// The method <paramref name="depth"/> frames up the stack, as "Type.Method".
        /// </summary>
        protected static string GetWhereString(int depth)
        {
            var method = new StackTrace().GetFrame(depth)?.GetMethod();
            return method == null ? "(unknown)" : $"{method.DeclaringType?.Name}.{method.Name}";
        }

        /// <summary>
        /// The JSON text of a request for the HLD: the command and the meter's serial number under
        /// <paramref name="serialKey"/>.
        /// </summary>
        protected string GetJsonMessage(string command, string serialKey) =>
            new JObject
            {
                ["command"] = command,
                [serialKey] = SerialNumber
            }.ToString(Formatting.None);

        /// <summary>
        /// The message with its check byte after it: the byte that brings the sum of all bytes to
        /// zero (mod 256).
        /// </summary>
        protected static byte[] CheckSum(byte[] message)
        {
            var sum = 0;
            foreach (var b in message)
                sum += b;

            var result = new byte[message.Length + 1];
            Array.Copy(message, result, message.Length);
            result[message.Length] = (byte)(-sum & 0xFF);
            return result;
        }

        /// <summary>
        /// The whole body of the response.
        /// </summary>
        protected static byte[] ReadEntireContent(WebResponse response)
        {
            using (var stream = response.GetResponseStream())
            using (var memory = new MemoryStream())
            {
                stream?.CopyTo(memory);
                return memory.ToArray();
            }
        }
    }
}
