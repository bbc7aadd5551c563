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
            // Month sits in bits 5 to 8 and day in bits 0 to 4, e.g. 0x6F gives month 3 and day
            // 15.
            _tmsMonth = (int) ((uint) tmsValue >> 5) & 0x0f;
            _tmsDay = (int) ((uint) tmsValue & 0x1f);
        }
    }
}
