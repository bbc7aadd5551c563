/*
 * Reports a Bluetooth LE meter as found or lost by watching the connections that LDService
 * publishes. The constructor subscribes, and each published connection, or the current one on
 * Refresh, goes to OnConnection. There it is compared with Characteristics.Uuid: a match is held
 * and reported found through MonitorBase, and anything else reports the held meter lost. Disposing
 * ends the subscription.
 */
using System;
using System.Collections.Generic;
using BrireTo.SDK.BraviRa.Interface;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.ObviRa.Abstract;
using BrireTo.SDK.ObviRa.Packets;

namespace BrireTo.SDK.ObviRa.Connection
{
    /// <summary>
    /// Watches the app's current connection for the Bluetooth LE meter with the given id: the
    /// meter is found while a BLE connection to it is current, and lost when that ends.
    /// </summary>
    public class BleMonitor : MonitorBase
    {
        private readonly IDisposable _subscription;
        private BLEConnection _connection;

        public BleMonitor(CharacteristicUUID characteristics, ICollection<MessagePayload> broadcast)
            : base(broadcast)
        {
            // Set before subscribing, because OnConnection reads it.
            Characteristics = characteristics ?? throw new ArgumentNullException(nameof(characteristics));
            _subscription = LDService.Connection().Subscribe(OnConnection);
        }

        public CharacteristicUUID Characteristics { get; }

        public override ConnectionType ConnectionType => ConnectionType.BLE;

        public override LogType Logging => LogType.ConnectionLog;

        public override void Refresh() => OnConnection(LDService.Current);

        private async void OnConnection(ILDConnection connection)
        {
            if (IsDisposed)
                return;

            var ble = connection as BLEConnection;
            // Ids match without regard to case, so "ab12" matches "AB12". A BLE connection to
            // another meter, a non-BLE connection or null all count as losing this one.
            if (ble != null && string.Equals(ble.Uuid, Characteristics.Uuid, StringComparison.OrdinalIgnoreCase))
            {
                _connection = ble;
                ReportFound(Args(ble, ConnectionEventType.LocalDeviceFound), ble);
            }
            else if (_connection != null)
            {
                // Cleared before the await, so a connection published while the lost handlers run
                // finds no held meter and does not report the same loss again.
                var lost = _connection;
                _connection = null;
                await ReportLost(Args(lost, ConnectionEventType.LocalDeviceLost), lost);
            }
        }

        private static ConnectionEventArgs Args(BLEConnection connection, ConnectionEventType type) =>
            new ConnectionEventArgs
            {
                EventType = type,
                Serial = connection.SerialNumber,
                Message = connection.Label,
                DeviceType = connection.MeterType,
                Match = connection.KnownEntry
            };

        protected override void Dispose(bool disposing)
        {
            // Once disposed, the base sets IsDisposed, so any later call returns early at the
            // IsDisposed check.
            if (disposing)
                _subscription.Dispose();
            base.Dispose(disposing);
        }
    }
}
