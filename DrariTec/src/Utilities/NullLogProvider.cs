/*
 * Implements the logging interface with methods that do nothing, so code that needs a log provider
 * can run while every entry and exception passed in is dropped.
 */
using System;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Utilities;

namespace DrariTec.Utilities
{
    public class NullLogProvider : ILogProvider
    {
        private NullLogger _nullLogger;

        #region ILogProvider implementation

        /// <summary>
        /// The entry delegate is never invoked, so the work of building the message text is never
        /// done.
        /// </summary>
        public void WriteLog( Func<string> entry, LogType type=LogType.Debug, LogLevel logLevel=LogLevel.Information )
        {
        }

        public void WriteLog( Func<string> entry, LogType type=LogType.Debug, LogLevel logLevel=LogLevel.Information, LogOutputType writeOutput=LogOutputType.Console )
        {
        }

        public void Error( Exception ex, LogType logType = LogType.Debug, LogLevel logLevel = LogLevel.Error )
        {
        }

        #endregion

        /// <summary>
        /// The nested file logger discards its writes in the same way, whatever the level or output
        /// type.
        /// </summary>
        private class NullLogger : ILogFile
        {
            public void Error( Exception ex, LogLevel level = LogLevel.Error )
            {
            }

            public void Write( LogLevel level, Func<string> msg )
            {
            }

            public void Write( LogLevel level, string msg )
            {
            }

            public void Write( LogLevel level, Func<string> msg, LogOutputType writeOutput = LogOutputType.Console )
            {
            }

            public void Write( LogLevel level, string msg, LogOutputType writeOutput = LogOutputType.Console )
            {
            }
        }
    }
}
