namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Where a log entry is written: the log file or the console.
    /// </summary>
    public enum LogOutputType
    {
        LogFile,
        Console
    }
}
