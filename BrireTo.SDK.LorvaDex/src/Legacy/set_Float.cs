/*
 * Holds one float data value followed by integer teds and flags fields, and implements
 * ISupportByteArrayConversion.
 */
using System;
using System.Runtime;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    #region set_Float
    [Serializable]
    public struct set_Float : BrireTo.SDK.LorvaDex.Interface.ISupportByteArrayConversion
    {
        public float data;
        public int teds;
        public int flags;
    }
    #endregion
}
