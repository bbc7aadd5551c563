using System.Runtime.InteropServices;

namespace BrireTo.SDK.BraviRa.Utilities.Requests
{
    /// <summary>
    /// An entry of a meter's endpoint table as the meter keeps it in memory: which endpoint it
    /// describes, followed by the endpoint's statistics. Read with GET_ENDPOINT_STATS from
    /// <see cref="MemoryLocation"/> for <see cref="MemoryLength"/> bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class EndpointEntry
    {
        /// <summary>
        /// The endpoints of a meter.
        /// </summary>
        public enum Endpoint : byte
        {
            Comms
        }

        /// <summary>
        /// Statistics of the communications endpoint: its clock and how it is kept.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct CommStats
        {
            /// <summary>
            /// Ticks (10 ms each) of the meter clock.
            /// </summary>
            public uint rtcTimerTicks;

            /// <summary>
            /// Wall time of the meter clock: seconds, and microseconds within the second.
            /// </summary>
            public uint rtcWallTimer_s;
            public uint rtcWallTimer_us;

            /// <summary>
            /// The meter's time zone: hours in the high nibble, minutes in the low nibble.
            /// </summary>
            public byte rtcSupport;
        }

        public byte endpointId;
        public byte endpointType;
        public ushort statsLength;
        public CommStats stats;

        /// <summary>
        /// Where the entry starts in the endpoint's memory.
        /// </summary>
        public int MemoryLocation => 0;

        /// <summary>
        /// Size of the entry in bytes.
        /// </summary>
        public int MemoryLength => Marshal.SizeOf(typeof(EndpointEntry));
    }
}
