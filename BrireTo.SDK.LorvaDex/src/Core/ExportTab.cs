/*
 * Export sections, numbered implicitly from SlmSummary as 0 to FftTonality as 21. Inserting or
 * reordering members changes the integer of every later one.
 */
namespace BrireTo.SDK.LorvaDex.Core
{
    public enum ExportTab
    {
        SlmSummary,
        Oba,
        ObaX,
        ObaY,
        ObaZ,
        ObaSum,
        SpectralLn,
        SessionLog,
        Statistics,
        MeasurementHistory,
        EventHistory,
        EventTimeHistory,
        TimeHistory,
        Rt60Summary,
        Rt60Detail,
        Rt60ByTimeAverage,
        Rt60DetailTimeSeries,
        FftSummary,
        FftOverall,
        FftHistoryAvg,
        FftHistoryMax,
        FftTonality
    }
}
