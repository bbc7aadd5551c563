// Stand-in for the phone's Bluetooth LE adapter (the platform's part of 007 IPhoneBluetooth): the
// peripherals in range are those it is given (the stand-in Bluetooth meters of stubs/Meter, held in
// this process); a scan lists them, a connection forwards the app's writes to the peripheral and
// the peripheral's notifications of the chosen characteristic to the app.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BrireTo.SDK.VelveDor.ViewModels;
using DrariTec.Connection;
using Meter;

namespace Phone
{
    public class PhoneBluetooth : IPhoneBluetooth
    {
        public static readonly PhoneBluetooth Default = new PhoneBluetooth();

        private readonly List<BluetoothMeter> _inRange = new List<BluetoothMeter>();

        /// <summary>
        /// Brings the peripheral into the phone's range.
        /// </summary>
        public void Add(BluetoothMeter peripheral)
        {
            lock (_inRange)
                _inRange.Add(peripheral);
        }

        public void Clear()
        {
            lock (_inRange)
                _inRange.Clear();
        }

        public Task<IList<BluetoothConnectionInfo>> ScanAsync()
        {
            lock (_inRange)
            {
                IList<BluetoothConnectionInfo> found = _inRange.Select(p => new BluetoothConnectionInfo
                {
                    Uuid = p.Uuid,
                    Name = p.Name,
                    ServiceId = BluetoothMeter.ServiceId,
                    RecieveId = BluetoothMeter.NotifyId,
                    SendId = BluetoothMeter.WriteId
                }).ToList();
                return Task.FromResult(found);
            }
        }

        public Task ConnectAsync(string uuid, string serviceId, string characteristicId, Action<byte[]> notified)
        {
            BluetoothMeter peripheral = Find(uuid, serviceId);
            peripheral.Notified += (characteristic, value) =>
            {
                if (string.Equals(characteristic, characteristicId, StringComparison.OrdinalIgnoreCase))
                    notified(value);
            };
            return Task.CompletedTask;
        }

        public Task WriteAsync(string uuid, string serviceId, string characteristicId, byte[] value)
        {
            Find(uuid, serviceId).Write(characteristicId, value);
            return Task.CompletedTask;
        }

        private BluetoothMeter Find(string uuid, string serviceId)
        {
            lock (_inRange)
            {
                return _inRange.FirstOrDefault(p => p.Uuid == uuid && string.Equals(serviceId, BluetoothMeter.ServiceId, StringComparison.OrdinalIgnoreCase))
                    ?? throw new InvalidOperationException($"No peripheral {uuid} with the service {serviceId} is in range.");
            }
        }
    }
}
