using System.Collections.Generic;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// A sound level meter record: the meter set-up, the overall results and the histories
    /// (time history, session log, intervals, events, FFT) parsed from the file.
    /// </summary>
    public interface ISlmRecord : ILDRecord
    {
        MeasControls_t MeasProperties { get; set; }

        UserPreferences_t UserProperties { get; set; }

        SystemSettings_t SysProperties { get; set; }

        /// <summary>
        /// Start of the measurement in seconds since the Unix epoch.
        /// </summary>
        long StartTime { get; set; }

        /// <summary>
        /// Run time of the measurement in seconds.
        /// </summary>
        float RunTime { get; set; }

        TimeHistoryManager THMngr { get; set; }

        TimeHistoryOptions TimeHistOptions { get; }

        SessionLog SessionLog { get; set; }

        IList<IntervalInfo> Intervals { get; set; }

        IList<EventInfo> Events { get; set; }

        LnStatConfig LnStatConfig { get; set; }

        float[] OverallLns { get; }

        Partition P1 { get; set; }

        MeasureFft FftOverall { get; set; }

        IList<MeasureFft> FftHistory { get; set; }

        MarineMammalsSummaryData MarineMammalsSummary { get; set; }
    }
}
