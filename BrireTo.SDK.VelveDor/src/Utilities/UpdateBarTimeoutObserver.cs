/*
 * Watches an observable for a meter and, when a value arrives after the meter's update bar ticker
 * has changed, posts an update-timeout notification suited to the current update stage. The
 * emitted value itself is ignored and only triggers the check. Errors and completion are only
 * logged, and only when debug output was on at construction.
 */
using System;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.VelveDor.Interface;

namespace BrireTo.SDK.VelveDor.Utilities
{
    public class UpdateBarTimeoutObserver<T> : IObserver<T> {
        private readonly IMeterViewModel _mvm;
        private readonly string _name;
        private readonly bool _showDebug;
        /// <summary>
        /// Starts at 0, so values that arrive while the ticker is still 0 post nothing.
        /// </summary>
        private int _current;
        private readonly int _startingTicker;

        public bool ShowDebug => _showDebug;

        public string ClassAndKey { get; }

        public UpdateBarTimeoutObserver(IMeterViewModel mvm, string name = "") {
            _mvm = mvm;
            _name = name;

            _showDebug = DebugUtil.GetDebugState();

            ClassAndKey = mvm.ClassAndKey;
        }

        public void OnNext(T value) {
            // Acts once per ticker change; further values with an unchanged ticker do nothing.
            if (_current != _mvm.UpdateBarTicker) {
                _current = _mvm.UpdateBarTicker;
                if (_showDebug) {
                    DebugUtil.WriteLine("OnNext: " + _name);
                    DebugUtil.WriteLine(_mvm.UpdateStage);
                    DebugUtil.WriteLine(_current);
                }

                // AltAir X and T meters whose new and old versions are equal get the bootloader
                // timeout key; every other case gets the select-previous-or-retry key.
                var key = (_mvm.MeterType == MeterType.AltAirX ||
                           _mvm.MeterType == MeterType.AltAirT) &&
                          string.Equals(_mvm.NewVersion, _mvm.OldVersion)
                    ? DialogConstants.FAILED_BOOTLOADER_UPDATE_TIMEOUT
                    : DialogConstants.FAILED_UPDATE_TIMEOUT_SELECT_PREVIOUS_OR_RETRY;
                // A null ClassAndKey leaves the bare key.
                var message = (ClassAndKey != null ? (ClassAndKey + key) : key);

                // A null stage or any stage not listed posts nothing, though the new ticker value
                // is still recorded.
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
                        // Download timeouts append the failed download counter, such as the key
                        // plus " 3", and pass 120 where the other stages pass 10.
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
