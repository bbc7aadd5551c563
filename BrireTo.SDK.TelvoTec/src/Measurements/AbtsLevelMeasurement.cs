using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// A room acoustics background level record, at the time it was taken.
    /// </summary>
    public class AbtsLevelMeasurement : MeasurementBase
    {
        public const int BlockLevel = 7;

        public AbtsLevelMeasurement(SRAAbtsLevelRecord record)
            : base(BlockLevel, 0, MeasObjCat.nMObjOverallSinean, MeasObjType.nMObjAbtsLevelSinean,
                FromMeterTime(record.Timestamp))
        {
            Record = record;
        }

        public SRAAbtsLevelRecord Record { get; }
    }
}
