namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Fourth bank of metrics stored in a time history.
    /// </summary>
    [System.Flags]
    public enum TimeHistoryMetricFlags_B4 : uint
    {
        TWA_DOSE = 1U,
        PEL_DOSE = 1U << 1
    }
}
