using System;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// When the overall FFT was taken: the history block it starts at, its frequency and its
    /// integration.
    /// </summary>
    public class OverallFftTimeMeasurement : MeasurementBase
    {
        public OverallFftTimeMeasurement(uint startOverallHistory)
            : base(OverallMeasurement.BlockLevel, (int)startOverallHistory, MeasObjCat.nMObjOverallSinean,
                MeasObjType.nMObjFftTimeSinean, default(DateTime))
        {
            StartOverallHistory = startOverallHistory;
        }

        public uint StartOverallHistory { get; }

        public float OverallFFTFreq { get; set; }

        public IntegrationMethod FftIntegration { get; set; }
    }
}
