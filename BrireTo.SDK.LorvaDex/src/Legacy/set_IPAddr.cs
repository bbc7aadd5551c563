/*
 * Holds four raw bytes, marshaled inline at that fixed length, followed by the integer teds and
 * flags fields.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    #region set_IPAddr
    [Serializable]
    public struct set_IPAddr : BrireTo.SDK.LorvaDex.Interface.ISupportByteArrayConversion
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] data;
        public int teds;
        public int flags;
    }
    #endregion
}
