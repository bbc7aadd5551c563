using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// A spectrum with the settings it was taken with; Data holds the band levels in dB, lowest
    /// band first.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SpectraInfo_t : ISupportByteArrayConversion
    {
        public int PNE;
        public int Curve;
        public int Weighted;
        public int Filter;
        public IntegrationMethod Integration;

        /// <summary>
        /// Room for the longest spectrum a block carries (160 bands); shorter spectra leave the
        /// tail unused.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 160, ArraySubType = UnmanagedType.R4)]
        public float[] Data;
    }
}
