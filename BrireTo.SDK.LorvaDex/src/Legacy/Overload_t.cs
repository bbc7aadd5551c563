using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Overload totals of a record: broadband count and duration, then the same for the octave band
    /// analyser.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Overload_t : ISupportByteArrayConversion
    {
        public int Count;
        public float Duration;
        public int ObaCount;
        public float ObaDuration;
    }
}
