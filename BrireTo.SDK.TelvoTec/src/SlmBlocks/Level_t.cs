using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// Levels of one detector as the meter stores them: the running and last-period values, the
    /// unweighted peak, the times of the peak and of the extremes, the time over each event
    /// counter's level, and the minimum, maximum, integrated and equivalent level as floats.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Level_t : ISupportByteArrayConversion
    {
        /// <summary>
        /// One entry per event counter.
        /// </summary>
        public const int NumOverTimes = 5;

        public float Max;
        public float Min;
        public float Leq;
        public float Sum;

        public float LastMin;
        public float LastMax;
        public float LastSum;
        public float LastLeq;

        public float PkUnWt;
        public uint PkTime;

        public uint MaxTime;
        public uint MinTime;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NumOverTimes, ArraySubType = UnmanagedType.U4)]
        public uint[] OverTimes;

        public float ftMin;
        public float ftMax;
        public float ftInt;
        public float ftLeq;
    }
}
