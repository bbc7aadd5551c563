using System;
using System.Collections.Generic;

namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Holds the time history entries of a record, in time order, with the options that describe
    /// their columns.
    /// </summary>
    [Serializable]
    public class TimeHistoryManager
    {
        private readonly List<TimeHistoryRecord> _records = new List<TimeHistoryRecord>();

        public TimeHistoryManager(TimeHistoryOptions options)
        {
            Options = options ?? new TimeHistoryOptions();
        }

        public TimeHistoryOptions Options { get; }

        public IReadOnlyList<TimeHistoryRecord> Records => _records;

        public int Count => _records.Count;

        public TimeHistoryRecord this[int index] => _records[index];

        public void Add(TimeHistoryRecord record)
        {
            _records.Add(record);
        }

        public void Sort(IComparer<TimeHistoryRecord> comparer)
        {
            _records.Sort(comparer);
        }

        /// <summary>
        /// Time stamp of an entry in seconds since the Unix epoch, or 0 when the index is out of
        /// range.
        /// </summary>
        public long GetTimestamp(int entryNum)
        {
            return entryNum >= 0 && entryNum < _records.Count ? _records[entryNum].Timestamp : 0;
        }

        /// <summary>
        /// The values of one metric across all entries; empty when the metric was not stored.
        /// </summary>
        public float[] GetColumn(string item)
        {
            var column = Options.ColumnOf(item);
            if (column < 0)
            {
                return new float[0];
            }

            var values = new float[_records.Count];
            for (var i = 0; i < _records.Count; i++)
            {
                var entry = _records[i];
                values[i] = column < entry.Count ? entry[column] : float.NaN;
            }

            return values;
        }
    }
}
