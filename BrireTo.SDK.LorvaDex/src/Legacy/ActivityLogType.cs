namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Kind of an activity-log message.
    /// </summary>
    public enum ActivityLogType
    {
        Debug,
        Informational,
        Warning,
        Error
    }
}
