using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// A spectrum as the meter stores it: its settings and the band levels, lowest band first. A
    /// class, so a spectrum that was not read is null.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class Spectra_t : ISupportByteArrayConversion
    {
        public const int NumBands = 160;

        public int PNE;
        public int Curve;
        public int Weighted;
        public int Filter;
        public IntegrationMethod Integration;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NumBands, ArraySubType = UnmanagedType.R4)]
        public float[] Data;
    }
}
