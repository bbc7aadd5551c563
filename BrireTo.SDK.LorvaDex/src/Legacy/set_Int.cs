/*
 * Holds one int data value followed by teds and flags ints, and implements
 * ISupportByteArrayConversion.
 */
using System;
using System.Runtime;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    #region set_Int
    [Serializable]
    public struct set_Int : BrireTo.SDK.LorvaDex.Interface.ISupportByteArrayConversion
    {
        public int data;
        public int teds;
        public int flags;
    }
    #endregion
}
