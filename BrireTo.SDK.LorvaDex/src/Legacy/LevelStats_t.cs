using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Minimum, maximum, integrated and equivalent level of one channel, in dB.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LevelStats_t : ISupportByteArrayConversion
    {
        public float Min;
        public float Max;
        public float Int;
        public float Leq;
    }
}
