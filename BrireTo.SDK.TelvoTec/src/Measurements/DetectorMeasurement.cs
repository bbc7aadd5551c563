using System;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// The levels of one detector at the time they stand for.
    /// </summary>
    public class DetectorMeasurement : MeasurementBase
    {
        public const int BlockLevel = 5;

        public DetectorMeasurement(SlmLevels_t levels, DateTime time)
            : base(BlockLevel, 0, MeasObjCat.nMObjTrackingSinean, MeasObjType.nMObjDetectorSinean, time)
        {
            Levels = levels;
        }

        public SlmLevels_t Levels { get; }
    }
}
