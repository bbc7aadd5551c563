using System;
using System.Collections.Generic;
using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.BraviRa.Monitors
{
    /// <summary>
    /// Which daemon channel serves each device of the legacy protocol. A device keeps its channel
    /// for as long as the application runs, so it always goes to the same daemon.
    /// </summary>
    public class LegacyMappingManager
    {
        private const string ChannelPrefix = "LDLEG-";

        private readonly object _sync = new object();
        private readonly Dictionary<string, string> _channels = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private int _next;

        /// <summary>
        /// Gives a device not yet mapped its own channel; a mapped device keeps its channel.
        /// </summary>
        public void InjectNewDevice(KnownMeterEntry entry)
        {
            if (entry?.DeviceString == null)
            {
                throw new ArgumentException("The device has no device path.", nameof(entry));
            }
            lock (_sync)
            {
                if (!_channels.ContainsKey(entry.DeviceString))
                {
                    _channels[entry.DeviceString] = ChannelPrefix + _next++;
                }
            }
        }

        /// <summary>
        /// The channel of the device, mapping it first when it is new.
        /// </summary>
        public string GetChannel(KnownMeterEntry entry)
        {
            InjectNewDevice(entry);
            lock (_sync)
            {
                return _channels[entry.DeviceString];
            }
        }
    }
}
