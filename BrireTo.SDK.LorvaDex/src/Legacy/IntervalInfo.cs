using System;

namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// One stored interval of a record: its number, start, length and equivalent level.
    /// </summary>
    [Serializable]
    public class IntervalInfo
    {
        public int Number { get; set; }

        /// <summary>
        /// Start in seconds since the Unix epoch.
        /// </summary>
        public long StartTime { get; set; }

        /// <summary>
        /// Length in seconds.
        /// </summary>
        public float Duration { get; set; }

        public float Leq { get; set; }

        public long EndTime => StartTime + (long)Duration;
    }
}
