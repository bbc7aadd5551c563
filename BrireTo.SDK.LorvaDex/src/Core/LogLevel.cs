namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Severity of a log entry, least to most severe. <see cref="Info"/> is another name for
    /// <see cref="Information"/>.
    /// </summary>
    public enum LogLevel
    {
        Trace,
        Debug,
        Information,
        Info = Information,
        Error,
        Critical
    }
}
