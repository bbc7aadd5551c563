/*
 * Stores a single int data value beside teds and flags ints, in the same shape as set_Enum.
 */
using System;
using System.Runtime;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    #region set_EnumFloats
    [Serializable]
    public struct set_EnumFloats : BrireTo.SDK.LorvaDex.Interface.ISupportByteArrayConversion
    {
        public int data;
        public int teds;
        public int flags;
    }
    #endregion
}
