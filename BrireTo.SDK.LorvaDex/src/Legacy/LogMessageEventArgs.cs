using System;

namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// One activity-log message and its kind.
    /// </summary>
    public class LogMessageEventArgs : EventArgs
    {
        public LogMessageEventArgs(string message, ActivityLogType type)
        {
            Message = message;
            Type = type;
            Time = DateTime.Now;
        }

        public string Message { get; }

        public ActivityLogType Type { get; }

        /// <summary>
        /// When the message was made.
        /// </summary>
        public DateTime Time { get; }

        public override string ToString() => $"{Time:HH:mm:ss.fff} [{Type}] {Message}";
    }
}
