/*
 * Lays out three float arrays back to back with no padding, so the marshalled record is leq, then
 * max, then min, each exactly SpartanConstants.NumOba48Bands_ values long.
 */
namespace BrireTo.SDK.LorvaDex.Core
{
    using System;
    using System.Runtime.InteropServices;
    using BrireTo.SDK.LorvaDex.Interface;

    /// <summary>
    /// Octave band analyser results in 48 bins: Leq, maximum and minimum of each band.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ObaData48Bins_t : ISupportByteArrayConversion
    {
        /// <summary>
        /// When marshalled, each array must hold exactly SizeConst elements; a null or
        /// different-length array fails.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = SpartanConstants.NumOba48Bands_, ArraySubType = UnmanagedType.R4)]
        public float[] leq;
        /// <summary>
        /// Follows leq directly, so its offset is the leq array's byte size.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = SpartanConstants.NumOba48Bands_, ArraySubType = UnmanagedType.R4)]
        public float[] max;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = SpartanConstants.NumOba48Bands_, ArraySubType = UnmanagedType.R4)]
        public float[] min;
    }
}
