using System;
using System.Collections.Generic;
using System.Linq;
using BrireTo.SDK.BraviRa.Interface;

namespace BrireTo.SDK.BraviRa.Services
{
    /// <summary>
    /// The daemon connections of the meters currently attached, one per device.
    /// </summary>
    public class ConnectionsManager
    {
        private readonly object _sync = new object();
        private readonly List<IDaemonConnection> _connections = new List<IDaemonConnection>();

        /// <summary>
        /// Raised after a connection was added or replaced.
        /// </summary>
        public event EventHandler<IDaemonConnection> ConnectionAdded;

        /// <summary>
        /// Raised after a connection was removed.
        /// </summary>
        public event EventHandler<IDaemonConnection> ConnectionRemoved;

        /// <summary>
        /// A snapshot of the connections.
        /// </summary>
        public IEnumerable<IDaemonConnection> Connections()
        {
            lock (_sync)
            {
                return _connections.ToList();
            }
        }

        /// <summary>
        /// Adds <paramref name="connection"/>, replacing a connection with the same label (the
        /// same device).
        /// </summary>
        public void AddOrUpdateConnection(IDaemonConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }
            lock (_sync)
            {
                int index = _connections.FindIndex(c => ReferenceEquals(c, connection) || (c.Label != null && c.Label == connection.Label));
                if (index >= 0)
                {
                    _connections[index] = connection;
                }
                else
                {
                    _connections.Add(connection);
                }
            }
            ConnectionAdded?.Invoke(this, connection);
        }

        /// <summary>
        /// Removes the first entry that is <paramref name="connection"/>; false when it is not
        /// held.
        /// </summary>
        public bool RemoveFirstConnection(IDaemonConnection connection)
        {
            bool removed;
            lock (_sync)
            {
                removed = _connections.Remove(connection);
            }
            if (removed)
            {
                ConnectionRemoved?.Invoke(this, connection);
            }
            return removed;
        }
    }
}
