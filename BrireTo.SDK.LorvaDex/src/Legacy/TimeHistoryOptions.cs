using System;
using BrireTo.SDK.LorvaDex.Core;
using System.Collections.Generic;

namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// What the meter stored in the time history: the period between entries and the metrics,
    /// one per column.
    /// </summary>
    [Serializable]
    public class TimeHistoryOptions
    {
        public TimeHistoryPeriod Period { get; set; }

        /// <summary>
        /// Seconds between two entries.
        /// </summary>
        public float PeriodSeconds { get; set; }

        /// <summary>
        /// Metric names in column order.
        /// </summary>
        public IList<string> Items { get; } = new List<string>();

        public bool Enabled => Items.Count > 0;

        /// <summary>
        /// Column of the metric, or -1 when it was not stored.
        /// </summary>
        public int ColumnOf(string item) => Items.IndexOf(item);
    }
}
