/*
 * Holds 3 * 4 * 3 = 36 floats, marshaled inline as 144 bytes, followed by the teds and flags ints.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    #region set_FloatArray13
    [Serializable]
    public struct set_FloatArray13 : BrireTo.SDK.LorvaDex.Interface.ISupportByteArrayConversion
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3 * 4 * 3, ArraySubType = UnmanagedType.R4)]
        public float[] data;
        public int teds;
        public int flags;
    }
    #endregion
}
