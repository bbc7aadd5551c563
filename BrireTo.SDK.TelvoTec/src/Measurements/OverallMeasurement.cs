/*
 * Wraps an overall levels block as the general level entry at block number 0, where the translator
 * reads the record's Leq from it.
 */
using System;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// The overall (whole measurement or profile) levels of a record.
    /// </summary>
    public class OverallMeasurement : MeasurementBase
    {
        /// <summary>
        /// Dose and overall FFT time measurements are kept under this block level too.
        /// </summary>
        public const int BlockLevel = 2;

        public OverallMeasurement(SlmDataLevels_t levels) : this(levels, default(DateTime))
        {
        }

        public OverallMeasurement(SlmDataLevels_t levels, DateTime time)
            : base(BlockLevel, 0, MeasObjCat.nMObjOverallSinean, MeasObjType.nMObjGenLevelSinean, time)
        {
            Levels = levels;
        }

        public SlmDataLevels_t Levels { get; }
    }
}
