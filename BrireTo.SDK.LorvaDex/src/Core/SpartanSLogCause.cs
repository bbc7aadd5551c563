namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Cause of a session log entry.
    /// </summary>
    public enum SpartanSLogCause
    {
    }
}
