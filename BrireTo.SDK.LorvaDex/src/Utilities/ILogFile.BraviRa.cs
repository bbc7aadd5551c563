using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    /// <summary>
    /// Shorthands the meter discovery logs with.
    /// </summary>
    public partial interface ILogFile
    {
        /// <summary>
        /// Logs <paramref name="msg"/> as an entry of the given kind: an error for
        /// <see cref="LogType.Error"/>, a debug entry for <see cref="LogType.Debug"/>.
        /// </summary>
        void Log(string msg, LogType type) => Write(LevelOf(type), () => $"[{type}] {msg}");

        /// <summary>
        /// Same as <see cref="Log(string, LogType)"/>, with the kind first.
        /// </summary>
        void SendMessage(LogType type, string msg) => Log(msg, type);

        private static LogLevel LevelOf(LogType type) =>
            type.HasFlag(LogType.Error) ? LogLevel.Error : type.HasFlag(LogType.Debug) ? LogLevel.Debug : LogLevel.Information;
    }
}
