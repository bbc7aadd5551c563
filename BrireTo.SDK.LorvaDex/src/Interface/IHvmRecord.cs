using System;
using System.Collections.Generic;
using System.IO;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// A human vibration meter record: the set-up, the three-axis sample history, the edit bands,
    /// the notes and the calibration checks before and after the run.
    /// </summary>
    public interface IHvmRecord : ILDRecord
    {
        HvmType DeviceType { get; set; }

        OperatingMode Mode { get; set; }

        TEDSData TedsData { get; set; }

        IntervalTimeEnum IntervalTime { get; set; }

        uint Duration { get; set; }

        DateTime MeasStartTime { get; set; }

        double OverloadThreshold { get; }

        List<EditBandData> EditBands { get; set; }

        List<H1IntervalData> HVMSampleData { get; set; }

        List<DateTime> TimeStamp { get; set; }

        List<DateTime> Overloads { get; set; }

        MeterAnnotation OverallNote { get; set; }

        List<MeterAnnotation> MeterNotesList { get; set; }

        CalCheckRecord CalCheckBefore { get; set; }

        CalCheckRecord CalCheckAfter { get; set; }

        void PopulateSummary(SummaryData summaryData);

        void CommitEditBandsToRecord(List<EditBandData> editBands);

        void SaveToStream(StreamWriter output, bool exportOBA = true, int start = 0, int end = int.MaxValue, SummaryData summary = null);
    }
}
