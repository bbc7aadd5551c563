using System;

namespace DrariTec.Utilities
{
    public enum ReportType
    {
        Debug,
        Info,
        Warning,
        Error
    }

    public enum ReportOptions
    {
        ConsoleOnly,
        LogOnly,
        ConsoleAndLog
    }

    /// <summary>
    /// Reports of what the app does, to the console, the app's debug log, or both.
    /// </summary>
    public static class Report
    {
        public static void Log(ReportType type, ReportOptions options, string message)
        {
            var line = $"[{type}] {message}";
            if (options != ReportOptions.LogOnly)
                Console.WriteLine(line);
            if (options != ReportOptions.ConsoleOnly)
                AppDebug.Log(line);
        }
    }
}
