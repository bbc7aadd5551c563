using System;

namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// A part of a measurement, from Start for Length seconds, with its equivalent level.
    /// </summary>
    [Serializable]
    public class Partition
    {
        /// <summary>
        /// Seconds since the Unix epoch.
        /// </summary>
        public long Start { get; set; }

        public long Length { get; set; }

        public float Leq { get; set; }

        public long End => Start + Length;

        public bool Contains(long time) => time >= Start && time < End;
    }
}
