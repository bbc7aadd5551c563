using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// The position fix of a record, at the time of the fix.
    /// </summary>
    public class GpsMeasurement : MeasurementBase
    {
        public const int BlockLevel = 6;

        public GpsMeasurement(GpsBlock_t gps)
            : base(BlockLevel, 0, MeasObjCat.nMObjLocationSinean, MeasObjType.nMObjGpsSinean,
                FromMeterTime(gps.Fix.Timestamp))
        {
            Gps = gps;
        }

        public GpsBlock_t Gps { get; }
    }
}
