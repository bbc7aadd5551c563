/*
 * Holds a string marshaled into a fixed 255-character inline buffer, so at most 254 characters
 * plus the terminator survive, followed by teds and flags.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    #region set_String
    [Serializable]
    public struct set_String : BrireTo.SDK.LorvaDex.Interface.ISupportByteArrayConversion
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
        public string data;
        public int teds;
        public int flags;
    }
    #endregion
}
