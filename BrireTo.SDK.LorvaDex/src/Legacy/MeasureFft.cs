using System;
using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// One FFT spectrum of a record, the overall one or one entry of the FFT history.
    /// </summary>
    [Serializable]
    public class MeasureFft
    {
        /// <summary>
        /// Seconds since the Unix epoch.
        /// </summary>
        public long StartTime { get; set; }

        public FftWindow Window { get; set; }

        public FftFrequencySpan FrequencySpan { get; set; }

        public FftLines Lines { get; set; }

        /// <summary>
        /// Width of one line in Hz.
        /// </summary>
        public float Resolution { get; set; }

        /// <summary>
        /// Level of each line in dB.
        /// </summary>
        public float[] Levels { get; set; } = new float[0];

        public float FrequencyOf(int line) => line * Resolution;
    }
}
