using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Measurement control block: start and end of the run and of the history, the dose times,
    /// and the gain and input corrections the parser adjusts per model.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MeasControls_t : ISupportByteArrayConversion
    {
        public uint StartHistory;
        public uint StartTime;
        public uint EndTime;
        public int ShortDoseTime;
        public int LongDoseTime;
        public int GainBias;
        public int InputOffset;
    }
}
