namespace BrireTo.SDK.LorvaDex.Utilities
{
    using System;
    using System.Diagnostics;
    using Core;
    using Legacy;

    /// <summary>
    /// Log File utilities
    /// </summary>
    public class LogFileStd
    {
        /// <summary>
        /// The s log date time stamp format
        /// </summary>
        private const string s_logDateTimeStampFormat = "yy-MM-dd HH:mm:ss.fff";

        /// <summary>
        /// The instance
        /// </summary>
        private static ILogProvider s_instance = LDApp.Instance.LogProvider;

        /// <summary>
        /// Writes the log.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <param name="type">The type.</param>
        /// <param name="logLevel">The log level.</param>
        /// <param name="writeOutput">The write output.</param>
        public static void WriteLog(string entry, LogType type = LogType.GeneralLog, LogLevel logLevel = LogLevel.Critical, LogOutputType writeOutput = LogOutputType.LogFile)
        {
            // Wrapping the string in a lambda sends the call to the Func overload, so all string
            // and delegate writes reach the provider through one path.
            WriteLog(entry: () => entry, type, logLevel, writeOutput);
        }

        /// <summary>
        /// Writes the log.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <param name="type">The type.</param>
        /// <param name="logLevel">The log level.</param>
        /// <param name="writeOutput">The write output.</param>
        public static void WriteLog(Func<string> entry, LogType type = LogType.GeneralLog, LogLevel logLevel = LogLevel.Critical, LogOutputType writeOutput = LogOutputType.LogFile)
        {
            // Every WriteLog overload ends here. The entry goes to the provider as a delegate, so
            // the provider decides whether to build the text. s_instance is read once when the
            // type initializes, so a provider replaced on LDApp later is not seen here.
            s_instance.WriteLog(entry, type, logLevel, writeOutput);
        }

        /// <summary>
        /// Write exception information from exceptions.
        /// Format of exception string: Class, exception message:"ExceptionMessage" @ line LineNumber, trace=Trace; innerExcepton=InnerException
        /// </summary>
        /// <param name="ex">The exception to log.</param>
        /// <param name="logType">Type of the log.</param>
        /// <param name="logLevel">The log level.</param>
        /// <remarks>
        /// It is preferred that the exception be logged at each def not use. Defuses should rethrow exceptions. Leave final logging to the top method.
        /// </remarks>
        public static void Error(Exception ex, LogType logType = LogType.GeneralLog, LogLevel logLevel = LogLevel.Error)
        {
            // This overload defaults to LogLevel.Error, while the provider's own Error defaults to
            // Critical. A level is always passed from here, so the provider's default never
            // applies on this path.
            s_instance.Error(ex, logType, logLevel);
        }

        /// <summary>
        /// Writes the log.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <param name="excMsg">The exc MSG.</param>
        public static void WriteLog(string entry, string excMsg)
        {
            // The entry and the exception message are joined with a semicolon. For example, "Open
            // failed" and "timeout" give "Open failed; timeout", written to the general log at
            // Critical.
            WriteLog(() => $"{entry}; {excMsg}");
        }

        /// <summary>
        /// Writes the log.
        /// </summary>
        /// <param name="entry">The entry.</param>
        public static void WriteLog(string entry)
        {
            // This writes to the general log at Critical level and to the log file, the same as
            // the defaults of the full string overload.
            WriteLog(() => entry, LogType.GeneralLog);
        }

        /// <summary>
        /// Writes the log.
        /// </summary>
        /// <param name="entry">The entry.</param>
        public static void WriteLog(Func<string> entry)
        {
            // The named type argument selects the four-parameter Func overload. Calling
            // WriteLog(entry) alone would bind back to this method and recurse without end.
            WriteLog(entry: entry, type: LogType.GeneralLog);
        }

        /// <summary>
        /// Writes the upgrade log.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <param name="serNum">The ser num.</param>
        public static void WriteUpgradeLog(string entry, string serNum = "")
        {
            // The timestamp is taken when the provider invokes the delegate, not when this method
            // is called. An empty serial number yields an entry that starts with "SN @". The
            // format is s_logDateTimeStampFormat.
            WriteLog(() => $"SN {serNum}@{System.DateTime.Now.ToString(s_logDateTimeStampFormat)} {entry}", LogType.MeterUpgradeLog);
        }

        /// <summary>
        /// Writes the connection log.
        /// </summary>
        /// <param name="entry">The entry.</param>
        public static void WriteConnectionsLog(string entry)
        {
            // This is written at Critical level to the connection log only. No timestamp is added
            // here.
            WriteLog(() => entry, LogType.ConnectionLog);
        }

        /// <summary>
        /// Writes the file export log.
        /// </summary>
        /// <param name="entry">The entry.</param>
        public static void WriteFileExportLog(string entry)
        {
            // Unlike the upgrade log, the timestamp is formatted eagerly at call time, before the
            // provider decides whether to write. The format is s_logDateTimeStampFormat.
            WriteLog($"{System.DateTime.Now.ToString(s_logDateTimeStampFormat)}@ {entry}", LogType.FileExportLog);
        }

        /// <summary>
        /// Writes the command line log.
        /// </summary>
        /// <param name="entry">The entry.</param>
        public static void WriteCommandLineLog(string entry)
        {
            // This uses the same eager timestamp and format as the file export log, but goes to
            // the CommandLine log type.
            WriteLog($"{System.DateTime.Now.ToString(s_logDateTimeStampFormat)}@ {entry}", LogType.CommandLine);
        }
    }
}
