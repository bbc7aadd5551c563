using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Sample indices of the early decay range, from the start to 10 dB below it.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DataLimitsEDT_t : ISupportByteArrayConversion
    {
        public int StartIndex;
        public int Minus10dBIndex;
    }
}
