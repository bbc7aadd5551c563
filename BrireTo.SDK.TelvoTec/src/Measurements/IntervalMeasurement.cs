using System;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// The levels of one Ln detector in one history interval. The first detector's is the general
    /// level of the interval.
    /// </summary>
    public class IntervalMeasurement : MeasurementBase
    {
        public IntervalMeasurement(SlmLevels_t levels, int blockNumber, int detector, DateTime time, long offset)
            : base(IntervalMeasurementBlock.BlockLevel, blockNumber, MeasObjCat.nMObjTrackingSinean,
                detector == 0 ? MeasObjType.nMObjGenLevelSinean : MeasObjType.nMObjDetectorSinean, time)
        {
            Levels = levels;
            Detector = detector;
            Offset = offset;
        }

        public SlmLevels_t Levels { get; }

        public int Detector { get; }

        /// <summary>
        /// Position of the interval's Ln block in the record.
        /// </summary>
        public long Offset { get; }
    }
}
