/*
 * Holds six floats, marshaled inline as 24 bytes, followed by the integer teds and flags fields of
 * the shared set_ shape.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    #region set_TableFloatsLNS[6]
    [Serializable]
    public struct set_TableFloatsLNS : BrireTo.SDK.LorvaDex.Interface.ISupportByteArrayConversion
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6, ArraySubType = UnmanagedType.R4)]
        public float[] data;
        public int teds;
        public int flags;
    }
    #endregion
}
