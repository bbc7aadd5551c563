using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Statistical distribution of one Ln: the count of samples in each level bin, including the
    /// under and over bins.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LnStatTable_t : ISupportByteArrayConversion
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = SlmConstants.NumLnStatBins_, ArraySubType = UnmanagedType.U4)]
        public uint[] Bins;
    }
}
