using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.LorvaDex.Services
{
    /// <summary>
    /// Carries errors that background work cannot return to a caller: each one is logged and
    /// pushed to <see cref="Errors"/>, where a view can show it.
    /// </summary>
    public class Notify
    {
        private readonly Subject<Exception> _errors = new Subject<Exception>();

        public static Notify Default { get; } = new Notify();

        /// <summary>
        /// The errors sent, in order.
        /// </summary>
        public IObservable<Exception> Errors => _errors.AsObservable();

        /// <summary>
        /// Sends the error on; <paramref name="writeLog"/> false leaves it out of the application's
        /// log, for a caller that has logged it already.
        /// </summary>
        public void SendError(Exception error, bool writeLog = true)
        {
            if (error == null)
                return;

            if (writeLog)
                LDApp.Instance.LogProvider?.GetLog(LogType.GeneralLog).Error(error);
            _errors.OnNext(error);
        }
    }
}
