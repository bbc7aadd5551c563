using System;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.VelveDor.Interface;

namespace BrireTo.SDK.VelveDor.Utilities {
    /// <summary>
    /// Observes a given class method at a certain phase, then notifies observers
    /// of a timeout troubleshooting event occurring. 
    /// </summary>
    public class StageTimeoutObserver<T> : IObserver<T> {
        private readonly IMeterViewModel _mvm;
        private readonly string _name;
        private UpdateProgressStage _current;
        private readonly bool _showDebug;
        
        public bool ShowDebug => _showDebug;

        public string ClassAndKey { get; }

        /// <summary>
        /// Sets up a new observer to run on a given method and provides
        /// notifications to all observers whenever the method name is 
        /// _triggered.
        /// </summary>
        /// <param name="mvm">The machine object this method belongs to.</param>
        /// <param name="name">The method name the observer is on.</param>
        public StageTimeoutObserver(IMeterViewModel mvm, string name = "") {
            _mvm = mvm;
            _name = name;

            _showDebug = DebugUtil.GetDebugState();

            ClassAndKey = mvm.ClassAndKey;
        }

        /// <summary>
        /// Acts only when the meter's update stage differs from the last one seen, so repeated
        /// ticks at the same stage post nothing.
        /// </summary>
        public void OnNext(T value) {
            if (_mvm.UpdateStage != _current) {
                _current = _mvm.UpdateStage;
                if (_showDebug) {
                    DebugUtil.WriteLine("OnNext: " + _name);
                    DebugUtil.WriteLine(_mvm.UpdateStage);
                    DebugUtil.WriteLine(_current);
                }

                // App updates offer "select previous or retry"; other kinds offer retry only.
                var key = _mvm.UpdateKind == UpdateKind.App ? DialogConstants.FAILED_UPDATE_TIMEOUT_SELECT_PREVIOUS_OR_RETRY : DialogConstants.FAILED_UPDATE_TIMEOUT_RETRY;
                var message = ClassAndKey != null ? (ClassAndKey + key) : key;
                // Other stages post nothing. The download stage appends the failed-download count
                // and uses 120 instead of 10.
                switch (_mvm.UpdateStage?.Stage) {
                    case Stage.IdentificationStage:
                    case Stage.UpdateStage:
                    case Stage.CloudCheckFailure:
                        _mvm.PostNotification(
                            new NotificationArgs(NotificationAction.RECEIVE,
                                message,
                                10,
                                $"{MenuUtils.MenuUpdateKey}{MenuUtils.MenuPushOption}{_mvm.SerialNumber}{MenuUtils.MenuCancelOption}"));
                        break;
                    case Stage.DownloadStage:
                        message += " " + _mvm.FailedDownloadCounter;
                        _mvm.PostNotification(
                            new NotificationArgs(NotificationAction.RECEIVE,
                                message,
                                120,
                                $"{MenuUtils.MenuUpdateKey}{MenuUtils.MenuPushOption}{_mvm.SerialNumber}{MenuUtils.MenuCancelOption}"));
                        break;
                }
            }
        }

        /// <summary>
        /// Errors and completion only log; the notification state is left as it is.
        /// </summary>
        public void OnError(Exception ex) {
            if (_showDebug) DebugUtil.WriteLine("OnError: " + _name);
            // Do nothing
        }

        public void OnCompleted() {
            if (_showDebug) DebugUtil.WriteLine("OnCompleted: " + _name);
            // Do nothing
        }
    }
}
