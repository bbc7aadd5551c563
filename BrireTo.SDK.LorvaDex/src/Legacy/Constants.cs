namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Network values of the meter monitors.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Time between two scans of the network, in milliseconds.
        /// </summary>
        public const int DEFAULT_NET_SCAN_PERIOD = 5000;

        /// <summary>
        /// How long to wait for a meter on a slow network, in milliseconds.
        /// </summary>
        public const int NETWORK_POOR_TIMEOUT = 3000;

        /// <summary>
        /// The mask an interface reports when it has no IPv4 network.
        /// </summary>
        public const string DEFAULT_NULL_IPv4_SUBNET = "0.0.0.0";

        /// <summary>
        /// The mask an interface reports when it has no IPv6 network.
        /// </summary>
        public const string DEFAULT_NULL_IPv6_SUBNET = "::";

        /// <summary>
        /// Address a meter has on its internal Ethernet-over-USB link.
        /// </summary>
        public const string IP_INTERNAL_ET_DEVICE = "192.168.7.2";
    }
}
