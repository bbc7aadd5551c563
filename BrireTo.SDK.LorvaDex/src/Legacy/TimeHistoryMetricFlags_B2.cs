namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Second bank of metrics stored in a time history.
    /// </summary>
    [System.Flags]
    public enum TimeHistoryMetricFlags_B2 : uint
    {
        LYN57 = 1U,
        LYN85 = 1U << 1,
        LAS = 1U << 2
    }
}
