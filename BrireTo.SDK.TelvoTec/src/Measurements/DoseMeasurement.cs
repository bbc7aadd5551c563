/*
 * Wraps a dose block as the overall dose entry at block number 0; it carries no time, so its entry
 * holds default(DateTime).
 */
using System;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// The dose results of a record.
    /// </summary>
    public class DoseMeasurement : MeasurementBase
    {
        public DoseMeasurement(DoseLevels_t levels)
            : base(OverallMeasurement.BlockLevel, 0, MeasObjCat.nMObjOverallSinean, MeasObjType.nMObjDoseSinean,
                default(DateTime))
        {
            Levels = levels;
        }

        public DoseLevels_t Levels { get; }
    }
}
