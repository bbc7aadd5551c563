using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BrireTo.SDK.BraviRa.Interface;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.ObviRa.Connection
{
    /// <summary>
    /// A monitor of one meter: it tells when the meter is found and lost, by its events and by a
    /// message (named "DeviceFound" or "DeviceLost", about the meter) added to the broadcast
    /// collection that the device panel shows.
    /// </summary>
    public abstract class MonitorBase : IMonitor, IDisposable
    {
        public const string DeviceFoundMessage = "DeviceFound";
        public const string DeviceLostMessage = "DeviceLost";

        private readonly ICollection<MessagePayload> _broadcast;
        private bool _isDisposed;

        protected MonitorBase(ICollection<MessagePayload> broadcast)
        {
            _broadcast = broadcast;
        }

        public event EventHandler<ConnectionEventArgs> DeviceFound;

        public event AsyncEventHandler<ConnectionEventArgs> DeviceLost;

        public abstract ConnectionType ConnectionType { get; }

        public abstract LogType Logging { get; }

        /// <summary>
        /// Whether the meter is there as far as the monitor knows.
        /// </summary>
        public bool IsFound { get; private set; }

        public abstract void Refresh();

        protected bool IsDisposed => _isDisposed;

        /// <summary>
        /// Tells that the meter was found; nothing when it was found already.
        /// </summary>
        protected void ReportFound(ConnectionEventArgs args, object target)
        {
            if (IsFound)
                return;

            IsFound = true;
            Broadcast(DeviceFoundMessage, target);
            DeviceFound?.Invoke(this, args);
        }

        /// <summary>
        /// Tells that the meter was lost, and waits for the handlers; nothing when it was not found.
        /// </summary>
        protected async Task ReportLost(ConnectionEventArgs args, object target)
        {
            if (!IsFound)
                return;

            IsFound = false;
            Broadcast(DeviceLostMessage, target);
            var handlers = DeviceLost;
            if (handlers == null)
                return;

            foreach (AsyncEventHandler<ConnectionEventArgs> handler in handlers.GetInvocationList())
                await handler(this, args);
        }

        private void Broadcast(string message, object target)
        {
            if (_broadcast == null)
                return;

            lock (_broadcast)
            {
                _broadcast.Add(new MessagePayload(this, message, target));
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            _isDisposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
