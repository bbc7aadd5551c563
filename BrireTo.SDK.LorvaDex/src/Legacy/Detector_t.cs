using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Accumulated values of one detector (one band or one weighting/time constant pair): the
    /// running values, the values of the last period, the peak and the times of the extremes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Detector_t : ISupportByteArrayConversion
    {
        public float Max;
        public float Min;
        public float Leq;
        public float Sum;

        public float LastMin;
        public float LastMax;
        public float LastSum;
        public float LastLeq;

        public float PeakUnweighted;
        public uint PeakTime;

        public uint MaxTime;
        public uint MinTime;

        /// <summary>
        /// Time spent above each event counter's level, one entry per counter.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = SlmConstants.NumEventCounters_, ArraySubType = UnmanagedType.U4)]
        public uint[] OverTimes;
    }
}
