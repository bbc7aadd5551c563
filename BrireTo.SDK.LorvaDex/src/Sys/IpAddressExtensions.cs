using System.Linq;
using System.Net;

namespace BrireTo.SDK.LorvaDex.Sys
{
    public static class IpAddressExtensions
    {
        /// <summary>
        /// The addresses a host string stands for now: the address itself when it is a literal IP
        /// address, the addresses DNS resolves for a host name, or this machine's addresses when
        /// the string is null or empty.
        /// </summary>
        public static IPAddress[] GetCurrentIpAddresses(this string hostOrAddress)
        {
            if (string.IsNullOrWhiteSpace(hostOrAddress))
            {
                return Dns.GetHostAddresses(Dns.GetHostName());
            }
            if (IPAddress.TryParse(hostOrAddress.Trim(), out var address))
            {
                return new[] { address };
            }
            return Dns.GetHostAddresses(hostOrAddress.Trim()).ToArray();
        }
    }
}
