using System;
using System.Collections.Generic;

namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// The calibrations stored in a meter, oldest first, with the deviation of each from the one
    /// before.
    /// </summary>
    [Serializable]
    public class CalibrationHistory
    {
        /// <summary>
        /// One stored calibration.
        /// </summary>
        [Serializable]
        public class Entry
        {
            public DateTime Time { get; set; }

            public float Level { get; set; }

            /// <summary>
            /// Change from the previous calibration in dB; 0 for the first.
            /// </summary>
            public float Deviation { get; set; }
        }

        public IList<Entry> Entries { get; } = new List<Entry>();

        public void CalculateDeviations()
        {
            for (var i = 0; i < Entries.Count; i++)
            {
                Entries[i].Deviation = i == 0 ? 0 : Entries[i].Level - Entries[i - 1].Level;
            }
        }
    }
}
