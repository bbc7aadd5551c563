namespace BrireTo.SDK.LorvaDex.Utilities
{
    using System;
    using BrireTo.SDK.LorvaDex.Core;

    /// <summary>
    /// Short static calls into the application's log; nothing is written while no log provider
    /// exists.
    /// </summary>
    public static class Log
    {
        private static ILogFile General => LDApp.Instance.LogProvider?.GetLog(LogType.GeneralLog);

        public static void E(Exception ex)
        {
            General?.Error(ex);
        }

        public static void Error(string message, Exception ex)
        {
            General?.Write(LogLevel.Error, message);
            General?.Error(ex);
        }

        public static void LDDebug(string message)
        {
            General?.Write(LogLevel.Debug, message);
        }
    }
}
