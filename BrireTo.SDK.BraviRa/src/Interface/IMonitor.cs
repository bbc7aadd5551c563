using System;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.BraviRa.Interface
{
    /// <summary>
    /// Watches one kind of link (network, USB, ...) for meters coming and going.
    /// </summary>
    public interface IMonitor
    {
        event EventHandler<ConnectionEventArgs> DeviceFound;

        /// <summary>
        /// Raised when a meter goes away; handlers may be awaited.
        /// </summary>
        event AsyncEventHandler<ConnectionEventArgs> DeviceLost;

        /// <summary>
        /// The kind of link this monitor watches.
        /// </summary>
        ConnectionType ConnectionType { get; }

        /// <summary>
        /// The log the monitor writes to.
        /// </summary>
        LogType Logging { get; }

        /// <summary>
        /// Looks for meters again.
        /// </summary>
        void Refresh();
    }
}
