using System;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// What the block parser makes of the Ln tables and overload summaries of a record.
    /// </summary>
    public partial class SlmBlockParser
    {
        /// <summary>
        /// Adds the levels of one Ln detector in history block currRec, at currTime, to the record,
        /// and notes the block as the last one read and its position as the last block offset.
        /// </summary>
        void LoadLnIVData(ref SlmLevels_t lev, SlmRecord dataRec, long lnOffset, int detector, int currRec,
            ref DateTime currTime)
        {
            var measurement = new IntervalMeasurement(lev, currRec, detector, currTime, lnOffset);
            dataRec.AddBlock(measurement.HistoryRecordInfo);
            dataRec.BlockCount = Math.Max(dataRec.BlockCount, currRec);
            dataRec.PreviousBlockOffset = lnOffset;
        }

        /// <summary>
        /// Takes the overload count of a detector's overload summary into the record.
        /// </summary>
        void LoadOverloadData(SlmOverloadSummary_t overload, SlmRecord dataRec, long ovldOffset, int detector)
        {
            dataRec.NumOverloads = checked((int)overload.Count);
        }
    }
}
