using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// Ln configuration block. Its sixth entry holds, in its band data, the calibration pressure
    /// (index 5) and the pressure reference (index 6).
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LnConfigRecord_t : ISupportByteArrayConversion
    {
        public const int NumLevels = 6;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NumLevels)]
        public SlmLevels_t.Bands[] Levels;
    }
}
