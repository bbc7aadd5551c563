using System;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Services;
using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.ObviRa
{
    /// <summary>
    /// What is done with an exception that a model catches: it is logged, and with UI it is also
    /// sent to <see cref="Notify.Default"/>, where a view shows it to the user.
    /// </summary>
    public static class ExceptionPolicy
    {
        /// <summary>
        /// Logs the exception. Returns true when it was logged.
        /// </summary>
        public static bool HandleException(Exception ex, ILogProvider log)
        {
            if (ex == null)
                return false;

            var provider = log ?? LDApp.Instance.LogProvider;
            if (provider == null)
                return false;

            provider.GetLog(LogType.GeneralLog).Error(ex);
            return true;
        }

        /// <summary>
        /// Logs the exception and sends it on for the user to see. Returns true when it was logged.
        /// </summary>
        public static bool HandleExceptionWithUI(Exception ex, ILogProvider log)
        {
            var logged = HandleException(ex, log);
            if (ex != null)
                Notify.Default.SendError(ex, writeLog: !logged);
            return logged;
        }
    }
}
