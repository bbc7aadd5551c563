/*
 * Holds twelve floats, from SizeConst 3 * 4, which are marshaled inline as 48 bytes and followed
 * by the teds and flags ints.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    #region set_FloatArray11
    [Serializable]
    public struct set_FloatArray11 : BrireTo.SDK.LorvaDex.Interface.ISupportByteArrayConversion
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3 * 4, ArraySubType = UnmanagedType.R4)]
        public float[] data;
        public int teds;
        public int flags;
    }
    #endregion
}
