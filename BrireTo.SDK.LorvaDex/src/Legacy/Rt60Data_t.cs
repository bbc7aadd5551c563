using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Reverberation results of one band: early decay time, T20 and T30 in seconds, with the
    /// correlation coefficients of the T20 and T30 regressions.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Rt60Data_t : ISupportByteArrayConversion
    {
        public float Edt;
        public float T20;
        public float T30;
        public float T20Coefficient;
        public float T30Coefficient;
    }
}
