using System.Net;
using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.BraviRa.Interface
{
    /// <summary>
    /// State of this machine's network link.
    /// </summary>
    public interface INetworkStatusInfo
    {
        /// <summary>
        /// This machine's address on the active link.
        /// </summary>
        IPAddress IpAddress { get; }

        bool IsIpv4Active();

        bool IsIpv6Active();

        /// <summary>
        /// Which of a meter's MAC addresses this link sees.
        /// </summary>
        MACType GetMacType();
    }
}
