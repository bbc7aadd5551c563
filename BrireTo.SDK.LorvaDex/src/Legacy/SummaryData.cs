using System;

namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Summary values of a vibration record over the rows that are not in an edit band: for each
    /// axis and the vector sum, the minimum, maximum, peak and average acceleration.
    /// </summary>
    [Serializable]
    public class SummaryData
    {
        public float[] Min { get; } = new float[4];

        public float[] Max { get; } = new float[4];

        public float[] Peak { get; } = new float[4];

        public float[] Aeq { get; } = new float[4];

        public int Rows { get; set; }

        public TimeSpan Duration { get; set; }
    }
}
