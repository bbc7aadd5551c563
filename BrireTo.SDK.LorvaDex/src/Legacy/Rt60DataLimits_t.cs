using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Sample indices of a decay: where it starts, where it has fallen by 5, 25 and 35 dB, and
    /// where the noise floor begins.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Rt60DataLimits_t : ISupportByteArrayConversion
    {
        public int StartIndex;
        public int Minus5dBIndex;
        public int Minus25dBIndex;
        public int Minus35dBIndex;
        public int NoiseIndex;
    }
}
