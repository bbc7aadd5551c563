namespace BrireTo.SDK.BraviRa.Utilities
{
    using System.Linq;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Net.Sockets;
    using BrireTo.SDK.BraviRa.Interface;
    using BrireTo.SDK.LorvaDex.Core;

    /// <summary>
    /// What the machine's network interfaces say now: the interfaces that are up, other than
    /// loopback, and their addresses.
    /// </summary>
    public class NetworkStatusInfo : INetworkStatusInfo
    {
        private static UnicastIPAddressInformation[] Addresses(AddressFamily family) =>
            NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Where(a => a.Address.AddressFamily == family)
                .ToArray();

        /// <summary>
        /// The first IPv4 address of an interface that is up; loopback where there is none.
        /// </summary>
        public IPAddress IpAddress => Addresses(AddressFamily.InterNetwork).FirstOrDefault()?.Address ?? IPAddress.Loopback;

        public bool IsIpv4Active() => Addresses(AddressFamily.InterNetwork).Any();

        public bool IsIpv6Active() => Addresses(AddressFamily.InterNetworkV6).Any();

        /// <summary>
        /// The machine's own interfaces carry regular MAC addresses.
        /// </summary>
        public MACType GetMacType() => MACType.Regular;
    }
}
