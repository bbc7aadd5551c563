namespace BrireTo.SDK.LorvaDex.Utilities
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Core;
    using Interface;
    using Newtonsoft.Json;

    /// <summary>
    /// Logging Provider For the SDK
    /// </summary>
    /// <seealso cref="ILogProvider" />
    public class LogProvider : ILogProvider
    {
        /// <summary>
        /// The s log date time stamp format
        /// </summary>
        private const string s_logDateTimeStampFormat = "yy-MM-dd HH:mm:ss.fff";

        /// <summary>
        /// The logs
        /// </summary>
        private Dictionary<LogType, LogFileWriter> _logs = new Dictionary<LogType, LogFileWriter>();

        /// <summary>
        /// The default log level
        /// </summary>
        private LogLevel _defaultLogLevel;

        /// <summary>
        /// The options
        /// </summary>
        private Interface.IPersistenceManager _options;

        /// <summary>
        /// The path provider
        /// </summary>
        private readonly Interface.IPathProvider _pathProvider;

        /// <summary>
        /// The root folder
        /// </summary>
        private readonly string _rootFolder;

        /// <summary>
        /// The write all logging to console
        /// </summary>
        private bool _writeAllLoggingToConsole;

        /// <summary>
        /// Gets or sets a value indicating whether [write all logging to console].
        /// </summary>
        /// <value>
        /// <c>true</c> if [write all logging to console]; otherwise, <c>false</c>.
        /// </value>
        public bool WriteAllLoggingToConsole
        {
            // This setting is held by the provider, so it applies to every log type it manages,
            // not to a single writer.
            set
            {
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LogProvider" /> class.
        /// </summary>
        /// <param name="pathProvider">The path provider.</param>
        /// <param name="options">The options.</param>
        public LogProvider(Interface.IPathProvider pathProvider, Interface.IPersistenceManager options)
        {
        }

        /// <summary>
        /// Handles the OptionsChanged event of the Options control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="OptionChangeType" /> instance containing the event data.</param>
        private void Options_OptionsChanged(object sender, OptionChangeType e)
        {
        }

        /// <summary>
        /// Purges the old logs.
        /// </summary>
        private void PurgeOldLogs()
        {
        }

        /// <summary>
        /// Writes the log.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <param name="type">The type.</param>
        /// <param name="logLevel">The log level.</param>
        /// <param name="writeOutput">The write output.</param>
        public void WriteLog(Func<string> entry, LogType type = LogType.GeneralLog, LogLevel logLevel = LogLevel.Critical, LogOutputType writeOutput = LogOutputType.LogFile)
        {
        }

        /// <summary>
        /// Write exception information from exceptions.
        /// Format of exception string: Class, exception message:"ExceptionMessage" @ line LineNumber, trace=Trace; innerExcepton=InnerException
        /// </summary>
        /// <param name="ex">The exception to log.</param>
        /// <param name="type">Type of the log.</param>
        /// <param name="logLevel">The log level.</param>
        /// <remarks>
        /// It is preferred that the exception be logged at each def not use. Defuses should rethrow exceptions. Leave final logging to the top method.
        /// </remarks>
        public void Error(Exception ex, LogType type = LogType.GeneralLog, LogLevel logLevel = LogLevel.Critical)
        {
        }

        /// <summary>
        /// Log File Writer
        /// </summary>
        /// <seealso cref="ILogFile" />
        private class LogFileWriter : ILogFile
        {
            /// <summary>
            /// The level
            /// </summary>
            private LogLevel? _level;

            /// <summary>
            /// The path
            /// </summary>
            private string _path;

            /// <summary>
            /// The type
            /// </summary>
            private readonly LogType _type;

            /// <summary>
            /// The lock
            /// </summary>
            private object _lock = new object();

            /// <summary>
            /// The parent
            /// </summary>
            private LogProvider _parent = null;

            /// <summary>
            /// Gets or sets the log level.
            /// </summary>
            /// <value>
            /// The log level.
            /// </value>
            public LogLevel? Level
            {
                // The level is nullable, so null is an accepted value that callers must handle.
                set
                {
                }
            }

            /// <summary>
            /// Gets the type.
            /// </summary>
            /// <value>
            /// The type.
            /// </value>
            public LogType Type { get; }

            /// <summary>
            /// Initializes a new instance of the <see cref="LogFileWriter" /> class.
            /// </summary>
            /// <param name="parent">The parent.</param>
            /// <param name="path">The path.</param>
            /// <param name="type">The type.</param>
            /// <param name="level">The level.</param>
            public LogFileWriter(LogProvider parent, string path, LogType type, LogLevel? level)
            {
                // The lock replaces the object created by the field initializer. It must be set
                // before the writer is shared, or threads could lock on different objects.
                this._lock = new object();
            }

            /// <summary>
            /// Writes the specified level.
            /// </summary>
            /// <param name="level">The level.</param>
            /// <param name="msg">The MSG.</param>
            public void Write(LogLevel level, string msg, LogOutputType writeOutput = LogOutputType.LogFile)
            {
            }

            /// <summary>
            /// Writes the specified level.
            /// </summary>
            /// <param name="level">The level.</param>
            /// <param name="msg">The MSG.</param>
            public void Write(LogLevel level, Func<string> msg, LogOutputType writeOutput = LogOutputType.LogFile)
            {
            }

            /// <summary>
            /// Writes the upgrade exception.
            /// </summary>
            /// <param name="ex">The ex.</param>
            /// <param name="level">The level.</param>
            public void Error(Exception ex, LogLevel level = LogLevel.Error)
            {
            }
        }
    }
}
