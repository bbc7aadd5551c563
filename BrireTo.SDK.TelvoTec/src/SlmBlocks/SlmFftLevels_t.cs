using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// Overall FFT block: the integration of the FFT, whether it was weighted and the frequency of
    /// the overall FFT.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SlmFftLevels_t : ISupportByteArrayConversion
    {
        public IntegrationMethod FftIntegration;
        public int OverallFFTWeighted;
        public float OverallFFTFreq;
    }
}
