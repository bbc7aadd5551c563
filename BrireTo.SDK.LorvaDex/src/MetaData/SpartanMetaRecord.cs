using System;
using System.Collections.Generic;

namespace BrireTo.SDK.LorvaDex.MetaData
{
    /// <summary>
    /// Meta data record of the block-structured meter files. Besides the common blocks it keeps
    /// the start and run time of the measurement (so edits can be placed relative to the start)
    /// and the sound recordings the user asked to keep.
    /// </summary>
    [Serializable]
    public class SpartanMetaRecord : MetaDataRecord
    {
        /// <summary>
        /// Start of the measurement in seconds since the Unix epoch.
        /// </summary>
        public uint StartTimeSeconds { get; set; }

        public uint RunTimeSeconds { get; set; }

        public uint EndTimeSeconds => StartTimeSeconds + RunTimeSeconds;

        /// <summary>
        /// Start times of the sound recordings selected for playback; null until the first one
        /// is added.
        /// </summary>
        public List<DateTimeOffset> ForcedSoundRecords { get; set; }
    }
}
