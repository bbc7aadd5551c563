using System;
using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// One reverberation time measurement: the decay of each band and the decay times derived
    /// from it.
    /// </summary>
    [Serializable]
    public class MeasureRt60
    {
        public int Number { get; set; }

        /// <summary>
        /// Seconds since the Unix epoch.
        /// </summary>
        public long StartTime { get; set; }

        public Rt60Bandwidth Bandwidth { get; set; }

        public Rt60NoiseType NoiseType { get; set; }

        /// <summary>
        /// Decay levels in dB, one row per band, one column per sample.
        /// </summary>
        public float[][] Decay { get; set; } = new float[0][];

        /// <summary>
        /// Decay times in seconds per band.
        /// </summary>
        public float[] T20 { get; set; } = new float[0];

        public float[] T30 { get; set; } = new float[0];

        public float[] Edt { get; set; } = new float[0];

        public int NumBands => Decay.Length;
    }
}
