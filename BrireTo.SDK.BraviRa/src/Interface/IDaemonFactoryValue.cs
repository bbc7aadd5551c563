using BrireTo.SDK.BraviRa.Models;
using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.BraviRa.Interface
{
    /// <summary>
    /// How to start a daemon and reach it.
    /// </summary>
    public interface IDaemonFactoryValue
    {
        /// <summary>
        /// Name of the channel; a port is taken by this name when <see cref="ChannelPort"/> is
        /// null.
        /// </summary>
        string ChannelName { get; }

        /// <summary>
        /// Fixed port of the daemon, or null to take one from the port provider.
        /// </summary>
        ushort? ChannelPort { get; }

        /// <summary>
        /// The port the daemon was started on.
        /// </summary>
        ushort ActualPort { get; set; }

        /// <summary>
        /// Whether the daemon runs as its own process or as a service.
        /// </summary>
        ServerType Type { get; }

        /// <summary>
        /// Command line that starts the daemon; the port is appended to it.
        /// </summary>
        string Command { get; }

        /// <summary>
        /// The meter the daemon serves.
        /// </summary>
        KnownMeterEntry Entry { get; }
    }
}
