using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// Overall levels block: its type and the integrated A, C and seal levels in hundredths of a
    /// dB.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SlmDataLevels_t : ISupportByteArrayConversion
    {
        /// <summary>
        /// One integrated level in hundredths of a dB.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct IntLevel : ISupportByteArrayConversion
        {
            public int Int;
        }

        public int Type;
        public IntLevel A;
        public IntLevel C;
        public IntLevel ECold;
    }
}
