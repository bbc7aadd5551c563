using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.ObviRa;
using BrireTo.SDK.ObviRa.Abstract;
using BrireTo.SDK.ObviRa.Utilities;
using BrireTo.SDK.VelveDor.ViewModels;
using DrariTec.Utilities;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace DrariTec.Connection
{
    /// <summary>
    /// The connection to a Bluetooth LE meter over the phone's Bluetooth: packets are written to the
    /// meter's send characteristic and come in on its receive characteristic. The meter's model
    /// talks through a <see cref="MobileCommAdapter"/>.
    /// </summary>
    public class MobileBleConnection : BLEConnection
    {
        private readonly IPhoneBluetooth _bluetooth;
        private readonly BluetoothConnectionInfo _info;

        private MobileBleConnection(IPhoneBluetooth bluetooth, BluetoothConnectionInfo info)
            : base(info.Uuid)
        {
            _bluetooth = bluetooth;
            _info = info;
            ModelUpdated.Where(model => model != null).Subscribe(model => model.CommAdapter = new MobileCommAdapter(model));
        }

        protected override Task WriteAsync(byte[] packet) => _bluetooth.WriteAsync(Uuid, _info.ServiceId, _info.SendId, packet);

        /// <summary>
        /// Connects to the device and asks the meter who it is (serial number and model).
        /// </summary>
        public static async Task<MobileBleConnection> ConnectAsync(BluetoothConnectionInfo info)
        {
            var bluetooth = DependencyService.Get<IPhoneBluetooth>() ?? throw new InvalidOperationException("The phone has no Bluetooth.");
            var connection = new MobileBleConnection(bluetooth, info);
            await bluetooth.ConnectAsync(info.Uuid, info.ServiceId, info.RecieveId, connection.OnPacketReceived).ConfigureAwait(false);

            var identity = (await connection.GetExAsync(CommConstants.SDK_CALL + "/GetDeviceInfo", CommConstants.DEFAULT_TIMEOUT_MS, CommConstants.DEFAULT_RETRIES).ConfigureAwait(false)).ToJsonResponse()?.Json as JObject;
            connection.SerialNumber = (string)identity?["serial_number"];
            connection.ModelName = (string)identity?["model"];
            if (Enum.TryParse(connection.ModelName, out MeterType type))
                connection.MeterType = type;
            return connection;
        }
    }
}
