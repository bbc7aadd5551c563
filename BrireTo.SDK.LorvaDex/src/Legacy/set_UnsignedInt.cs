/*
 * Same shape as set_Int, but with an unsigned 32-bit data value ahead of the teds and flags ints.
 */
using System;
using System.Runtime;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    #region set_UnsignedInt
    [Serializable]
    public struct set_UnsignedInt : BrireTo.SDK.LorvaDex.Interface.ISupportByteArrayConversion
    {
        public UInt32 data;
        public int teds;
        public int flags;
    }
    #endregion
}
