using System.Net.NetworkInformation;
using System.Threading.Tasks;
using BrireTo.SDK.BraviRa.Interface;
using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.BraviRa.Legacy
{
    /// <summary>
    /// Tells whether meters still answer on the network.
    /// </summary>
    public static class PingQuerier
    {
        /// <summary>
        /// Pings <paramref name="device"/> at its resolved address (else its address) and stores
        /// the round-trip time in its ResponseTime; -1 when it does not answer within
        /// <paramref name="timeout"/> ms or this machine has no active network.
        /// </summary>
        public static async Task DoBroadcastPing(KnownMeterEntry device, INetworkStatusInfo networkInfo, int timeout)
        {
            if (device == null)
            {
                return;
            }
            string address = string.IsNullOrEmpty(device.ResolvedAddress) ? device.IpAddress : device.ResolvedAddress;
            if (string.IsNullOrWhiteSpace(address) || (networkInfo != null && !networkInfo.IsIpv4Active() && !networkInfo.IsIpv6Active()))
            {
                device.ResponseTime = -1;
                return;
            }
            try
            {
                using (var ping = new Ping())
                {
                    PingReply reply = await ping.SendPingAsync(address, timeout).ConfigureAwait(false);
                    device.ResponseTime = reply.Status == IPStatus.Success ? (int)reply.RoundtripTime : -1;
                }
            }
            catch (PingException)
            {
                device.ResponseTime = -1;
            }
        }
    }
}
