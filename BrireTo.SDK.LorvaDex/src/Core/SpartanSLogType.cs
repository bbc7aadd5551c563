namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Type of a session log entry.
    /// </summary>
    public enum SpartanSLogType
    {
    }
}
