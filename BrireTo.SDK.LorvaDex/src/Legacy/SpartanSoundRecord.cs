using System;
using System.Collections.Generic;

namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// A sound recording of a record. It may be made of several individual recordings, each kept
    /// as its own SoundRecord.
    /// </summary>
    public class SpartanSoundRecord
    {
        public int Number { get; set; }

        public DateTime StartTime { get; set; }

        /// <summary>
        /// Length in seconds.
        /// </summary>
        public double Duration { get; set; }

        public IList<SoundRecord> Recordings { get; } = new List<SoundRecord>();

        public DateTime EndTime => StartTime.AddSeconds(Duration);
    }
}
