/*
 * Carries one int data value together with teds and flags ints, the shape shared by most set_
 * records here.
 */
using System;
using System.Runtime;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    #region set_Enum
    [Serializable]
    public struct set_Enum : BrireTo.SDK.LorvaDex.Interface.ISupportByteArrayConversion
    {
        public int data;
        public int teds;
        public int flags;
    }
    #endregion
}
