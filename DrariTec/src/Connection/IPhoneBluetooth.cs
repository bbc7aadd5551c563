using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BrireTo.SDK.VelveDor.ViewModels;

namespace DrariTec.Connection
{
    /// <summary>
    /// The phone's Bluetooth LE adapter, which the platform gives the app through DependencyService.
    /// </summary>
    public interface IPhoneBluetooth
    {
        /// <summary>
        /// The peripherals the phone finds, with the service and characteristics each talks over.
        /// </summary>
        Task<IList<BluetoothConnectionInfo>> ScanAsync();

        /// <summary>
        /// Connects to the peripheral and hands each value it notifies on the characteristic to
        /// <paramref name="notified"/>.
        /// </summary>
        Task ConnectAsync(string uuid, string serviceId, string characteristicId, Action<byte[]> notified);

        /// <summary>
        /// Writes the value to the characteristic of the connected peripheral.
        /// </summary>
        Task WriteAsync(string uuid, string serviceId, string characteristicId, byte[] value);
    }
}
