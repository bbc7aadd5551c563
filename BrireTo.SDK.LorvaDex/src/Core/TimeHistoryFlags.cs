namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Flags of a time history entry.
    /// </summary>
    [System.Flags]
    public enum TimeHistoryFlags : uint
    {
        SplData = 1U
    }
}
