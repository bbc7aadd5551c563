namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// First bank of metrics stored in a time history.
    /// </summary>
    [System.Flags]
    public enum TimeHistoryMetricFlags : uint
    {
        LAeq = 1U,
        LZeq = 1U << 1,
        LCeq = 1U << 2,
        Ln22 = 1U << 3,
        LYN22 = 1U << 4,
        LCF = 1U << 5,
        LZF = 1U << 6,
        LApk = 1U << 7,
        LZpk = 1U << 8,
        SEF = 1U << 9
    }
}
