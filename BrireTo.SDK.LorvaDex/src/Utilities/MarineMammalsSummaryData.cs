using System;
using System.Collections.Generic;
using System.Linq;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    /// <summary>
    /// Summary of the marine mammals events found in a record: how many, and the highest RMS,
    /// SEL and peak levels over them.
    /// </summary>
    [Serializable]
    public class MarineMammalsSummaryData
    {
        public ProcessingType Method { get; set; }

        public int EventCount { get; set; }

        public double MaxRms { get; set; }

        public double MaxSel { get; set; }

        public double MaxPeak { get; set; }

        /// <summary>
        /// Fills the summary from per-event values given as (rms, sel, peak).
        /// </summary>
        public void Update(IEnumerable<(double rms, double sel, double peak)> events)
        {
            var list = events?.ToList() ?? new List<(double rms, double sel, double peak)>();
            EventCount = list.Count;
            MaxRms = list.Count == 0 ? 0 : list.Max(e => e.rms);
            MaxSel = list.Count == 0 ? 0 : list.Max(e => e.sel);
            MaxPeak = list.Count == 0 ? 0 : list.Max(e => e.peak);
        }
    }
}
