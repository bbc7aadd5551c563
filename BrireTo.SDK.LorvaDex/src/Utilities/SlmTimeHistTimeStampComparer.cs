/*
 * Sorts time history records by a date packed into one column, then by timestamp, with nulls
 * first. In a packed value, bits 5 to 8 hold the month and the low five bits hold the day, as the
 * constructor unpacks. DayOf turns a record's TmsIndex column into month*32+day, so the month
 * outranks the day.
 */
using System.Collections.Generic;

using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    public partial class SlmTimeHistTimeStampComparer : IComparer<TimeHistoryRecord>
    {
        public int TmsIndex { get; private set; }
        public int TmsValue { get; private set; }
        readonly int _tmsMonth;
        readonly int _tmsDay;

        public SlmTimeHistTimeStampComparer(int tmsIndex, int tmsValue)
        {
            TmsIndex = tmsIndex;
            TmsValue = tmsValue;
            _tmsMonth = (int) ((uint) tmsValue >> 5) & 0x0f;
            _tmsDay = (int) ((uint) tmsValue & 0x1f);
        }

        /// <summary>
        /// Orders records by the day their TMS column holds (month, then day), then by timestamp.
        /// </summary>
        public int Compare(TimeHistoryRecord x, TimeHistoryRecord y)
        {
            if (ReferenceEquals(x, y))
                return 0;
            if (x is null)
                return -1;
            if (y is null)
                return 1;
            var byDay = DayOf(x).CompareTo(DayOf(y));
            return byDay != 0 ? byDay : x.Timestamp.CompareTo(y.Timestamp);
        }

        private int DayOf(TimeHistoryRecord record)
        {
            // A TmsIndex outside the record gives 0, the lowest key.
            if (TmsIndex < 0 || TmsIndex >= record.Count)
                return 0;
            var tms = (uint) record[TmsIndex];
            // For example, 101 gives month 3 and day 5, so the key is 3*32+5 = 101.
            return (int) (((tms >> 5) & 0x0f) * 32 + (tms & 0x1f));
        }
    }
}
