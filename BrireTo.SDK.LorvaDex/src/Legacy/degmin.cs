/*
 * Pairs an integer degree count with a float minutes part in a struct implementing
 * ISupportByteArrayConversion.
 */
using System;
using System.Runtime;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    #region degmin
    [Serializable]
    public struct degmin : BrireTo.SDK.LorvaDex.Interface.ISupportByteArrayConversion
    {
        public Int32 deg;
        public float min;
    }
    #endregion
}
