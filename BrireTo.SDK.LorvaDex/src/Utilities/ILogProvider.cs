using BrireTo.SDK.LorvaDex.Core;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace BrireTo.SDK.LorvaDex.Utilities {
    public partial interface ILogFile {
        /// <summary>
        /// The Func overload takes a delegate, so building the message can be left to the log.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] void Write(LogLevel level, Func<string> msg, LogOutputType writeOutput = LogOutputType.LogFile);
        [MethodImpl(MethodImplOptions.NoInlining)] void Write(LogLevel level, string msg, LogOutputType writeOutput = LogOutputType.LogFile);

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Error(Exception ex, LogLevel level = LogLevel.Error);

        // The members below are shorthands over Write and Error, so every implementer gets them.

        void Log(string msg) => Write(LogLevel.Information, msg);

        void Log(Exception ex) => Error(ex);

        /// <summary>
        /// Logs an exception of the given kind, prefixed with a caller-chosen tag.
        /// </summary>
        void Log(Exception ex, LogType type, string tag) =>
            Write(type.HasFlag(LogType.Error) ? LogLevel.Error : LogLevel.Information, () => $"{tag}: [{type}] {ex}");

        void LogException(Exception ex) => Error(ex);

        void LogTrace(string msg) => Write(LogLevel.Trace, msg);

        void LogDebug(string msg) => Write(LogLevel.Debug, msg);

        void LogInfo(string msg) => Write(LogLevel.Information, msg);

        void LogError(string msg) => Write(LogLevel.Error, msg);

        void Trace(string msg) => LogTrace(msg);

        void Debug(string msg) => LogDebug(msg);

        void Error(string msg) => LogError(msg);

        void WriteLine(string msg) => Write(LogLevel.Information, msg);

        void WriteLine(string format, params object[] args) => Write(LogLevel.Information, () => string.Format(format, args));

        /// <summary>
        /// Writes straight to the log file; <paramref name="overwrite"/> starts the entry on a
        /// fresh line marker instead of appending to the previous one.
        /// </summary>
        void Log2File(string msg, bool overwrite = false) =>
            Write(LogLevel.Information, overwrite ? "--- " + msg : msg, LogOutputType.LogFile);

        /// <summary>
        /// Starts timing the calling method; PerfTick and PerfStopTick log the time elapsed since.
        /// </summary>
        void PerfStartTick([CallerMemberName] string caller = "") => PerfTimers.Start(this, caller);

        void PerfTick([CallerMemberName] string caller = "") =>
            Write(LogLevel.Debug, () => $"PERF {caller}: {PerfTimers.Elapsed(this, caller).TotalMilliseconds:F1} ms");

        void PerfStopTick([CallerMemberName] string caller = "") =>
            Write(LogLevel.Debug, () => $"PERF {caller} done: {PerfTimers.Stop(this, caller).TotalMilliseconds:F1} ms");
    }

    public interface ILogProvider {
        [MethodImpl(MethodImplOptions.NoInlining)] ILogFile GetLog(LogType type) => new ProviderLogFile(this, type, null);
        /// <summary>
        /// Legacy entry point; callers should go through GetLog and ILogFile.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] [Obsolete("This is for legacy support, do not call directly!")] void WriteLog(Func<string> entry, LogType type = LogType.GeneralLog, LogLevel logLevel = LogLevel.Critical, LogOutputType writeOutput = LogOutputType.LogFile);

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Obsolete("This is for legacy support, do not call directly!")]
        void Error(Exception ex, LogType logType = LogType.GeneralLog, LogLevel logLevel = LogLevel.Error);

        /// <summary>
        /// The general log.
        /// </summary>
        ILogFile Log => GetLog(LogType.GeneralLog);

        ILogFile GetLogFileFor(LogType type) => GetLog(type);

        /// <summary>
        /// A log for one component or file name: its entries go to the general log, each tagged
        /// with the name.
        /// </summary>
        ILogFile CreateLog(string name) => new ProviderLogFile(this, LogType.GeneralLog, name);

        ILogFile GetLogFile(string name) => CreateLog(name);

        ILogFile GetLogFile(Type type) => CreateLog(type?.Name);

        ILogFile GetLogger(string name) => CreateLog(name);

        void Debug(string msg) => GetLog(LogType.Debug).Write(LogLevel.Debug, msg);

        Task LogAsync(LogLevel level, string msg)
        {
            GetLog(LogType.GeneralLog).Write(level, msg);
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// ILogFile over a provider: every entry goes to the provider with a fixed log type, tagged
    /// with the log's name when it has one.
    /// </summary>
    internal sealed class ProviderLogFile : ILogFile {
        private readonly ILogProvider _provider;
        private readonly LogType _type;
        private readonly string _name;

        public ProviderLogFile(ILogProvider provider, LogType type, string name) {
            _provider = provider;
            _type = type;
            _name = name;
        }

#pragma warning disable CS0618 // The provider's legacy entry points are the only way in.
        public void Write(LogLevel level, Func<string> msg, LogOutputType writeOutput = LogOutputType.LogFile) =>
            _provider.WriteLog(string.IsNullOrEmpty(_name) ? msg : () => $"[{_name}] {msg()}", _type, level, writeOutput);

        public void Write(LogLevel level, string msg, LogOutputType writeOutput = LogOutputType.LogFile) =>
            Write(level, () => msg, writeOutput);

        public void Error(Exception ex, LogLevel level = LogLevel.Error) => _provider.Error(ex, _type, level);
#pragma warning restore CS0618
    }

    /// <summary>
    /// Stopwatches for ILogFile's Perf members, one per log and calling method.
    /// </summary>
    internal static class PerfTimers {
        private static readonly ConcurrentDictionary<(ILogFile, string), Stopwatch> s_timers = new ConcurrentDictionary<(ILogFile, string), Stopwatch>();

        public static void Start(ILogFile log, string caller) => s_timers[(log, caller)] = Stopwatch.StartNew();

        public static TimeSpan Elapsed(ILogFile log, string caller) =>
            s_timers.TryGetValue((log, caller), out var sw) ? sw.Elapsed : TimeSpan.Zero;

        public static TimeSpan Stop(ILogFile log, string caller) {
            if (s_timers.TryRemove((log, caller), out var sw)) {
                sw.Stop();
                return sw.Elapsed;
            }
            return TimeSpan.Zero;
        }
    }
}
