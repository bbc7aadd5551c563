using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// One event of a record, at the time it started.
    /// </summary>
    public class EventMeasurement : MeasurementBase
    {
        public const int BlockLevel = 3;

        public EventMeasurement(EventEntry_t entry)
            : base(BlockLevel, 0, MeasObjCat.nMObjEventSinean, MeasObjType.nMObjEventSinean,
                FromMeterTime((entry ?? throw new System.ArgumentNullException(nameof(entry))).StartTime))
        {
            Entry = entry;
        }

        public EventEntry_t Entry { get; }
    }
}
