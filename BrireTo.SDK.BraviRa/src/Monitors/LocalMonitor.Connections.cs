using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using BrireTo.SDK.BraviRa.Interface;
using BrireTo.SDK.BraviRa.Models;
using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.BraviRa.Monitors
{
    /// <summary>
    /// How the local monitor reaches a device: through a daemon started for it, one per device.
    /// </summary>
    public partial class LocalMonitor
    {
        /// <summary>
        /// Command line of the daemon that serves each protocol; the port is appended when the
        /// daemon is started.
        /// </summary>
        public static IDictionary<string, string> DaemonCommands { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "LD", Path.Combine(AppContext.BaseDirectory, "LDDaemon") },
            { "LDLEG", Path.Combine(AppContext.BaseDirectory, "LDLegDaemon") }
        };

        /// <summary>
        /// How the daemon of <paramref name="entry"/> is started: a legacy device on the channel
        /// its mapping gives it, any other on a channel named after its device path.
        /// </summary>
        private IDaemonFactoryValue GetConnectionType(KnownMeterEntry entry)
        {
            bool legacy = string.Equals(entry.ProtocolType, "LDLEG", StringComparison.OrdinalIgnoreCase);
            if (!DaemonCommands.TryGetValue(entry.ProtocolType ?? string.Empty, out string command))
            {
                throw new ArgumentException($"No daemon is known for protocol {entry.ProtocolType}");
            }
            return new DaemonFactoryValue
            {
                ChannelName = legacy ? App.LegacyMappingManager.GetChannel(entry) : entry.DeviceString,
                ChannelPort = null,
                Type = ServerType.Process,
                Command = command,
                Entry = entry
            };
        }

        /// <summary>
        /// The connection already held for the device, else a new one from the daemon factory,
        /// which is then held in _foundDevices. Called holding _lock.
        /// </summary>
        private async Task<IDaemonConnection> TryGetConnectionAsync(KnownMeterEntry entry, IDaemonFactoryValue config)
        {
            int key = entry.DeviceString.GetHashCode();
            if (_foundDevices.TryGetValue(key, out IDaemonConnection existing))
            {
                return existing;
            }
            IDaemonConnection created = await _daemonFactory.CreateDaemonConnection(config).ConfigureAwait(false);
            if (created == null)
            {
                _daemonFactory.ReturnPort(config.ActualPort);
                throw new IOException($"The daemon for {entry.DeviceString} did not start");
            }
            _foundDevices[key] = created;
            _toProcess.Add(key);
            return created;
        }
    }
}
