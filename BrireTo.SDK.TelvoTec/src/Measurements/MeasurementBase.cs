using System;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// A measurement object read from a sound level meter record, with the entry the record keeps
    /// it under.
    /// </summary>
    public abstract class MeasurementBase
    {
        protected MeasurementBase(int blockLevel, int blockNumber, MeasObjCat category, MeasObjType objectType,
            DateTime time)
        {
            HistoryRecordInfo = new HistoryRecordInfo(blockLevel, blockNumber, category, objectType, time, this);
        }

        public HistoryRecordInfo HistoryRecordInfo { get; }

        /// <summary>
        /// A time stored in seconds since 1970, in UTC.
        /// </summary>
        protected static DateTime FromMeterTime(uint seconds)
        {
            return ReadOnlyConstants.EPOCH.AddSeconds(seconds);
        }
    }
}
