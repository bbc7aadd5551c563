using BrireTo.SDK.LorvaDex.Core;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.BraviRa.Legacy
{
    /// <summary>
    /// A network endpoint the TCP monitor watches: where a known meter is expected, and what was
    /// found there.
    /// </summary>
    public class EndpointEntry
    {
        /// <summary>
        /// Address (or host name) the monitor looks at.
        /// </summary>
        public string IpAddress { get; set; }

        public ushort Port { get; set; }

        /// <summary>
        /// True when <see cref="IpAddress"/> is a host name that must be resolved first.
        /// </summary>
        public bool NeedsResolution { get; set; }

        /// <summary>
        /// True when the meter answers broadcast queries.
        /// </summary>
        public bool BroadcastSupported { get; set; }

        public Security Security { get; set; }

        /// <summary>
        /// The known meter found at the endpoint; null until one is.
        /// </summary>
        public KnownMeterEntry Device { get; set; }

        /// <summary>
        /// Address the endpoint's meter resolved to: the meter's resolved address when known,
        /// otherwise <see cref="IpAddress"/>.
        /// </summary>
        public string ResolvedIpAddress => string.IsNullOrEmpty(Device?.ResolvedAddress) ? IpAddress : Device.ResolvedAddress;

        /// <summary>
        /// True when the endpoint's meter is to be shown to the user.
        /// </summary>
        public bool IsVisible { get; set; }

        /// <summary>
        /// The status the meter answered with when it was found.
        /// </summary>
        public JObject State { get; set; }
    }
}
