namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Third bank of metrics stored in a time history.
    /// </summary>
    [System.Flags]
    public enum TimeHistoryMetricFlags_B3 : uint
    {
        HI_RES = 1U,
        MED_RES = 1U << 1,
        LOW_RES = 1U << 2,
        LCPK = 1U << 3,
        BLANKED = 1U << 4
    }
}
