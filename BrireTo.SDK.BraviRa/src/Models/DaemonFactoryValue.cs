using BrireTo.SDK.BraviRa.Interface;
using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.BraviRa.Models
{
    /// <summary>
    /// How to start a daemon and reach it.
    /// </summary>
    public class DaemonFactoryValue : IDaemonFactoryValue
    {
        public string ChannelName { get; set; }

        public ushort? ChannelPort { get; set; }

        public ushort ActualPort { get; set; }

        public ServerType Type { get; set; }

        public string Command { get; set; }

        public KnownMeterEntry Entry { get; set; }
    }
}
