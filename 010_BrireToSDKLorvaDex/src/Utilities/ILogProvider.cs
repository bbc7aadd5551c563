using BrireTo.SDK.LorvaDex.Core;
using System;
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.LorvaDex.Utilities {
    public interface ILogFile {
        /// <summary>
        /// The Func overload takes a delegate, so building the message can be left to the log.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] void Write(LogLevel level, Func<string> msg, LogOutputType writeOutput = LogOutputType.LogFile);
        [MethodImpl(MethodImplOptions.NoInlining)] void Write(LogLevel level, string msg, LogOutputType writeOutput = LogOutputType.LogFile);

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Error(Exception ex, LogLevel level = LogLevel.Error);
    }

    public interface ILogProvider {
        [MethodImpl(MethodImplOptions.NoInlining)] ILogFile GetLog(LogType type);
        /// <summary>
        /// Legacy entry point; callers should go through GetLog and ILogFile.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] [Obsolete("This is for legacy support, do not call directly!")] void WriteLog(Func<string> entry, LogType type = LogType.GeneralLog, LogLevel logLevel = LogLevel.Critical, LogOutputType writeOutput = LogOutputType.LogFile);

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Obsolete("This is for legacy support, do not call directly!")]
        void Error(Exception ex, LogType logType = LogType.GeneralLog, LogLevel logLevel = LogLevel.Error);
    }
}
