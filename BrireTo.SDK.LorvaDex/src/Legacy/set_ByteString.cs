/*
 * Holds a 256-byte payload, marshaled inline at that fixed size, followed by the integer teds and
 * flags fields.
 */
using System;
using System.Runtime.InteropServices;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    #region set_ByteString
    [Serializable]
    public struct set_ByteString : BrireTo.SDK.LorvaDex.Interface.ISupportByteArrayConversion
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] data;
        public int teds;
        public int flags;
    }
    #endregion
}
