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
    /// Holds the state of one meter update. All properties are write-only and raise change
    /// notifications.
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

        public virtual Task Initialization => _initialization;

        public UpdateMeter(IMeterViewModel mvm, UpdateType utype) {
            // The local function runs synchronously up to its await on a completed task, so both
            // properties are set before the constructor returns.
            _initialization = InitializeAsync();

            async Task<UpdateMeter> InitializeAsync() {
                UpdateViewModel = mvm;
                UpdateType = utype;

                await Task.CompletedTask;

                return this;
            }
        }

        public IMeterViewModel UpdateViewModel {
            set {
                _mvm = value;
                RaisePropertyChanged();
            }
        }

        public UpdateProgressStage UpdateStage {
            set {
                _stage = value;
                RaisePropertyChanged();
            }
        }

        public UpdateKind UpdateKind {
            set {
                _kind = value;
                RaisePropertyChanged();
            }
        }

        public UpdateType UpdateType {
            set { 
                _utype = value;
                RaisePropertyChanged();
            }
        }

        public string ModelKey {
            set {
                _modelKey = value;
                RaisePropertyChanged();
            }
        }

        public MeterType MeterType {
            set {
                _meterType = value;
                RaisePropertyChanged();
            }
        }

        public string SerialNumber {
            set {
                _serialNumber = value;
                RaisePropertyChanged();
            }
        }

        public string Host {
            set {
                _host = value;
                RaisePropertyChanged();
            }
        }

        public int Port {
            set {
                _port = value;
                RaisePropertyChanged();
            }
        }

        public string OldVersion {
            set {
                _oldVersion = value;
                RaisePropertyChanged();
            }
        }

        public string NewVersion {
            set {
                _newVersion = value;
                RaisePropertyChanged();
            }
        }

        public bool IsDisposed {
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
