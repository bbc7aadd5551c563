using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// Stamp at the start of the event data: the event flags and the time of the last calibration,
    /// in seconds since 1970 (UTC).
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class ADevEventStamp : ISupportByteArrayConversion
    {
        /// <summary>
        /// Bit 0 is set when the events preference was set on the meter.
        /// </summary>
        public uint Flags;
        public uint LastCalTime;

        /// <summary>
        /// 1 when the events preference was set on the meter, otherwise 0.
        /// </summary>
        public int EventsPreferenceSet()
        {
            return (int)(Flags & 1u);
        }

        /// <summary>
        /// Time of the last calibration, in UTC.
        /// </summary>
        public DateTime LastCalibrationTime()
        {
            return BrireTo.SDK.LorvaDex.Core.ReadOnlyConstants.EPOCH.AddSeconds(LastCalTime);
        }
    }
}
