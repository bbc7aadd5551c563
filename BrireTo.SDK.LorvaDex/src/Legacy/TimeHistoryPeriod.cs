namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Time history sample period.
    /// </summary>
    public enum TimeHistoryPeriod
    {
    }
}
