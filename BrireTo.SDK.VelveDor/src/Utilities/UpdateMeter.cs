/*
 * Keeps the state of one meter update: the constructor stores the meter view model and the update
 * type, and every other value stays at its default (null, zero or false) until a caller assigns
 * it. The constructor's work is exposed as a task through Initialization, and that task is already
 * complete when the constructor returns. Each setter stores the value and then raises its
 * notification with no equality check, so assigning an unchanged value still notifies listeners.
 */
using System;
using System.Threading.Tasks;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.MVVM;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.VelveDor.ViewModels.FileManagement;
using BrireTo.SDK.VelveDor.Interface;
using Humanizer;
using BrireTo.SDK.VelveDor.ViewModels;


namespace BrireTo.SDK.VelveDor.Utilities {
    /// <summary>
    /// Holds the state of one meter update. All properties raise change notifications.
    /// </summary>
    public class UpdateMeter : ReactiveObservableBase
    {
        private IMeterViewModel _mvm;
        private UpdateProgressStage _stage;
        private UpdateKind _kind;
        private UpdateType _utype;
        private string _modelKey;
        private MeterType _meterType;
        private string _serialNumber;
        private string _host;
        private int _port;
        private string _oldVersion;
        private string _newVersion;
        private bool _isDisposed;

        private readonly Task _initialization;

        /// <summary>
        /// Virtual, so a derived type can supply its own task. Awaiting the base task does no
        /// further work, because its only await is on a task that has already finished.
        /// </summary>
        public virtual Task Initialization => _initialization;

        public UpdateMeter(IMeterViewModel mvm, UpdateType utype) {
            // The local function runs synchronously up to its await on a completed task, so both
            // properties are set before the constructor returns.
            _initialization = InitializeAsync();

            // The task is stored as a plain Task, so the returned instance is reached only by
            // casting it back to Task<UpdateMeter>.
            async Task<UpdateMeter> InitializeAsync() {
                // These go through the property setters rather than the fields, so change
                // notifications are raised during construction too.
                UpdateViewModel = mvm;
                UpdateType = utype;

                await Task.CompletedTask;

                return this;
            }
        }

        public IMeterViewModel UpdateViewModel {
            get => _mvm;
            // The value may be null, and a null is stored and announced like any other value.
            set {
                _mvm = value;
                RaisePropertyChanged();
            }
        }

        public UpdateProgressStage UpdateStage {
            get => _stage;
            set {
                _stage = value;
                RaisePropertyChanged();
            }
        }

        public UpdateKind UpdateKind {
            get => _kind;
            set {
                _kind = value;
                RaisePropertyChanged();
            }
        }

        public UpdateType UpdateType {
            get => _utype;
            set { 
                _utype = value;
                RaisePropertyChanged();
            }
        }

        public string ModelKey {
            get => _modelKey;
            set {
                _modelKey = value;
                RaisePropertyChanged();
            }
        }

        public MeterType MeterType {
            get => _meterType;
            set {
                _meterType = value;
                RaisePropertyChanged();
            }
        }

        public string SerialNumber {
            get => _serialNumber;
            set {
                _serialNumber = value;
                RaisePropertyChanged();
            }
        }

        public string Host {
            get => _host;
            set {
                _host = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Stays 0 until it is set, since nothing in the constructor assigns it.
        /// </summary>
        public int Port {
            get => _port;
            set {
                _port = value;
                RaisePropertyChanged();
            }
        }

        public string OldVersion {
            get => _oldVersion;
            set {
                _oldVersion = value;
                RaisePropertyChanged();
            }
        }

        public string NewVersion {
            get => _newVersion;
            set {
                _newVersion = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Only a flag: setting it runs no cleanup, and Dispose(bool) neither reads nor sets it.
        /// </summary>
        public bool IsDisposed {
            get => _isDisposed;
            set {
                _isDisposed = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Dispose does nothing, so there is nothing to release here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
        }

    }

}
