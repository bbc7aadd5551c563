/*
 * Lays out the calibration check records as one packed, sequential struct that implements
 * ISupportByteArrayConversion.
 */
using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// History of calibration checks, newest first.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CalCheckHistory_t : ISupportByteArrayConversion
    {
        /// <summary>
        /// Marshalled inline as SlmConstants.CalHists_ CalData2_t entries, with no padding between
        /// them.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = SlmConstants.CalHists_)]
        public CalData2_t[] Checks;
    }
}
