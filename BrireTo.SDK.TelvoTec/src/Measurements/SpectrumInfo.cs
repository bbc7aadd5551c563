using System;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// A spectrum of a record in dB, at the time it stands for, with the integration of the FFT it
    /// came with.
    /// </summary>
    public class SpectrumInfo : MeasurementBase
    {
        public const int BlockLevel = 4;

        public SpectrumInfo(SpectraInfo_t spectra, DateTime time, IntegrationMethod fftIntegration = default(IntegrationMethod))
            : base(BlockLevel, 0, MeasObjCat.nMObjTrackingSinean, MeasObjType.nMObjSpectrumSinean, time)
        {
            Spectra = spectra;
            FftIntegration = fftIntegration;
        }

        public SpectraInfo_t Spectra { get; }

        public IntegrationMethod FftIntegration { get; }
    }
}
