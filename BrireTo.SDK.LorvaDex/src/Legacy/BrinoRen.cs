using System;
using System.Collections.Generic;

namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Octave band time history of a record as the chart helpers read it: the band levels of each
    /// entry, the entry times and how many entries may be drawn before they are thinned out.
    /// </summary>
    [Serializable]
    public class BrinoRen
    {
        public IList<double> Times { get; } = new List<double>();

        /// <summary>
        /// One array of band levels per entry.
        /// </summary>
        public IList<float[]> ObaLevels { get; } = new List<float[]>();

        public int SkipThreshold { get; set; } = int.MaxValue;

        public int Count => ObaLevels.Count;
    }
}
