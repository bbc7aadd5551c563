/*
 * Dialog view model for an update's progress. LastProgress is turned into read-only message,
 * percent and speed properties, which fall back to null or zero when no progress is set. The meter
 * constructor builds the title, stores the meter view model and counts activations, so the close
 * command can be tied to the activation disposables once they are kept. Dispose runs base disposal
 * only once.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.MVVM;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.LDDialogServiceStd.Interface;
using BrireTo.SDK.VelveDor.Interface;
using BrireTo.SDK.VelveDor.ViewModels.FileManagement;
using NeoSmart.AsyncLock;
using ReactiveUI;

namespace BrireTo.SDK.VelveDor.ViewModels.Dialogs
{
    public partial class UpdateProgressDialogViewModel: ReactiveObservableBase, ICustomDialogViewModel
    {
        /// <summary>
        /// Both constructors start property initialization immediately, and callers can await this
        /// task to know when it has finished.
        /// </summary>
        public virtual Task Initialization => _initialization;
        private readonly Task _initialization;
        public UpdateProgressDialogViewModel()
        {
            // InitPropertiesAsync is started before the progress helpers below are assigned.
            _initialization = InitPropertiesAsync();
            // A null LastProgress gives a null message, and the two lines below map it to 0 for
            // percent and speed.
            _updateProgressMessage = this.WhenAnyValue(x => x.LastProgress).Select(p => p?.Message).ToProperty(this, x => x.UpdateProgressMessage);
            _updateProgressBar = this.WhenAnyValue(x => x.LastProgress).Select(p => p?.Percent ?? 0).ToProperty(this, x => x.UpdateProgressBar);
            _updateProgressSpeed = this.WhenAnyValue(x => x.LastProgress).Select(p => p?.Speed ?? 0).ToProperty(this, x => x.UpdateProgressSpeed);
        }
        public UpdateProgressDialogViewModel(IMeterViewModel mvm) : this()
        {
            // The display name and label are joined with no space between them, so "M1" and "L2"
            // give "M1(L2)".
            Title = mvm.DisplayName + "(" + mvm.Label + ")" ;
            MeterVM = mvm;

            // Each activation adds 50, so the activation disposables are kept only from the second
            // activation on (count 100). A null disposable set is never kept.
            this.WhenActivated(d =>
            {
                _activatedCount += 50;
                // Only a modal dialog wires up the extra reactive subscriptions, and it does so on
                // every activation, including the first.
                if (_isModal) InitOtherRXs(d);
                if (_activatedCount < 100 || d == null) return;
                SetupActivation(d);
            });
        }

        private IMeterViewModel _meterVM;
        public IMeterViewModel MeterVM { set => _meterVM = value; }

        private string _title;
        public string Title
        {
            get => _title;
            set => _title = value;
        }

        private readonly ObservableAsPropertyHelper<string> _updateProgressMessage;
        public string UpdateProgressMessage => _updateProgressMessage.Value;

        private readonly ObservableAsPropertyHelper<int> _updateProgressBar;
        public int UpdateProgressBar => _updateProgressBar.Value;

        private readonly ObservableAsPropertyHelper<double> _updateProgressSpeed;
        public double UpdateProgressSpeed => _updateProgressSpeed.Value;


        public bool? Result { get => _result; set => _result = value; }
        public bool IsModal { get => _isModal; set => _isModal = value; }
        public Action RequestClose { set => _requestClose = value; }

        private bool? _result;
        private bool _isModal = false;
        private Action _requestClose;

        private CompositeDisposable _disposables;

        /// <summary>
        /// Every activation from the second on calls this, so each later activation replaces the
        /// kept disposable set.
        /// </summary>
        private void SetupActivation(CompositeDisposable d)
        {
            _disposables = d;
        }
        int _activatedCount;

        /// <summary>
        /// The command is made once, on first read. It is disposed with the activation set only if
        /// a set was already kept at that moment. Otherwise it stays outside the activation
        /// lifetime. Running it calls the RequestClose action when one has been set, and does
        /// nothing otherwise.
        /// </summary>
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> CloseCommand
            => _closeCommand ?? (_closeCommand = _disposables == null
                ? ReactiveCommand.Create(() => _requestClose?.Invoke())
                : ReactiveCommand.Create(() => _requestClose?.Invoke()).DisposeWith(_disposables));
        private ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> _closeCommand;

        /// <summary>
        /// The setter lets a caller mark the view model as disposed ahead of time. Setting it to
        /// true makes Dispose skip base disposal entirely.
        /// </summary>
        public bool IsDisposed
        {
            set => _isDisposed = value;
        }
        private bool _isDisposed;

        protected override void Dispose(bool disposing)
        {
            // Guards against running base disposal twice when Dispose is called more than once.
            if (_isDisposed) return;
            _isDisposed = true;
            base.Dispose(disposing);
        }
    }
}
