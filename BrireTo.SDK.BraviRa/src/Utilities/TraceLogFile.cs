using System;
using System.Diagnostics;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.BraviRa.Utilities
{
    /// <summary>
    /// A log that writes to the trace, for when no log provider is registered.
    /// </summary>
    public class TraceLogFile : ILogFile
    {
        private readonly string _name;

        public TraceLogFile(string name)
        {
            _name = name;
        }

        /// <summary>
        /// A log of the registered log provider tagged with <paramref name="name"/>, or a trace
        /// log when there is no provider.
        /// </summary>
        public static ILogFile For(string name)
        {
            ILogProvider provider = LDApp.Instance.LogProvider;
            return provider != null ? provider.CreateLog(name) : new TraceLogFile(name);
        }

        public void Write(LogLevel level, Func<string> msg, LogOutputType writeOutput = LogOutputType.LogFile)
        {
            Write(level, msg?.Invoke(), writeOutput);
        }

        public void Write(LogLevel level, string msg, LogOutputType writeOutput = LogOutputType.LogFile)
        {
            string text = string.IsNullOrEmpty(_name) ? msg : $"[{_name}] {msg}";
            switch (level)
            {
                case LogLevel.Error:
                case LogLevel.Critical:
                    Trace.TraceError(text);
                    break;
                case LogLevel.Trace:
                case LogLevel.Debug:
                    Debug.WriteLine(text);
                    break;
                default:
                    Trace.TraceInformation(text);
                    break;
            }
        }

        public void Error(Exception ex, LogLevel level = LogLevel.Error)
        {
            Write(level, ex?.ToString());
        }
    }
}
