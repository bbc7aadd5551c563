using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using BrireTo.SDK.BraviRa.Legacy;
using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.BraviRa.Utilities
{
    /// <summary>
    /// Resolution and state queries of known meters. Every meter passed to a resolution query is
    /// kept, and <see cref="ConductQueryAsync"/> asks all of them for their state again.
    /// </summary>
    public partial class DeviceInfoQueryService
    {
        private readonly object _registeredSync = new object();
        private readonly List<KnownMeterEntry> _registered = new List<KnownMeterEntry>();

        /// <summary>
        /// Resolves the host name of each entry that needs it (into its ResolvedAddress) and pings
        /// it (into its ResponseTime); an entry that fails is tried again up to
        /// <paramref name="retestCount"/> times.
        /// </summary>
        public async Task PerformResolutionQueryAsync(List<KnownMeterEntry> entries, int retestCount)
        {
            if (entries == null)
            {
                return;
            }
            lock (_registeredSync)
            {
                foreach (KnownMeterEntry entry in entries.Where(e => e != null && !_registered.Contains(e)))
                {
                    _registered.Add(entry);
                }
            }
            await Task.WhenAll(entries.Where(e => e != null).Select(e => ResolveAsync(e, retestCount))).ConfigureAwait(false);
        }

        /// <summary>
        /// Asks every meter given to a resolution query for its state; the round-trip times are
        /// kept in <see cref="RoundTripMilliseconds"/> and a meter that does not answer gets a
        /// ResponseTime of -1.
        /// </summary>
        public async Task ConductQueryAsync()
        {
            List<KnownMeterEntry> entries;
            lock (_registeredSync)
            {
                entries = _registered.ToList();
            }
            await Task.WhenAll(entries.Select(async entry =>
            {
                string address = string.IsNullOrEmpty(entry.ResolvedAddress) ? entry.IpAddress : entry.ResolvedAddress;
                if (string.IsNullOrWhiteSpace(address))
                {
                    return;
                }
                var started = DateTime.UtcNow;
                var state = await GetState(entry.TcpSecure == true, $"{address}:{entry.Port}", 0).ConfigureAwait(false);
                entry.ResponseTime = state == null ? -1 : (int)(DateTime.UtcNow - started).TotalMilliseconds;
            })).ConfigureAwait(false);
        }

        private async Task ResolveAsync(KnownMeterEntry entry, int retestCount)
        {
            for (int attempt = 0; attempt <= Math.Max(0, retestCount); attempt++)
            {
                if (entry.NeedsHostIpResolution && !string.IsNullOrWhiteSpace(entry.IpAddress))
                {
                    try
                    {
                        IPAddress[] addresses = await Dns.GetHostAddressesAsync(entry.IpAddress.Trim()).ConfigureAwait(false);
                        IPAddress address = addresses.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork) ?? addresses.FirstOrDefault();
                        if (address != null)
                        {
                            entry.ResolvedAddress = address.ToString();
                        }
                    }
                    catch (SocketException)
                    {
                        entry.ResolvedAddress = null;
                    }
                }
                await PingQuerier.DoBroadcastPing(entry, null, 2000).ConfigureAwait(false);
                if (entry.ResponseTime >= 0)
                {
                    return;
                }
            }
        }
    }
}
