/*
 * Holds a calibration history as two parallel fixed-length arrays that marshal inline, one after
 * the other, with no padding between fields.
 */
using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Old-style calibration history: the calibrated levels and their times, newest first.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CalHistory_t : ISupportByteArrayConversion
    {
        /// <summary>
        /// Level[i] and Time[i] describe one calibration, so both arrays must keep the same length
        /// and order.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = SlmConstants.CalHists_, ArraySubType = UnmanagedType.R4)]
        public float[] Level;
        /// <summary>
        /// In the byte layout, all Level entries come first, then these times.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = SlmConstants.CalHists_, ArraySubType = UnmanagedType.U4)]
        public uint[] Time;
    }
}
