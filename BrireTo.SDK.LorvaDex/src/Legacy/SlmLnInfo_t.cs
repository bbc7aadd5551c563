using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// The Ln set-up of a record: the percentages of the statistical levels and the levels measured
    /// for them, one pair per Ln.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SlmLnInfo_t : ISupportByteArrayConversion
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = SlmConstants.NumLns_, ArraySubType = UnmanagedType.R4)]
        public float[] Percent;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = SlmConstants.NumLns_, ArraySubType = UnmanagedType.R4)]
        public float[] Level;
    }
}
