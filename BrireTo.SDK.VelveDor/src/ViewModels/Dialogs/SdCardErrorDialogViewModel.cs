/*
 * Holds the state of a dialog about a meter's SD card error: title, error text, reboot and format
 * option texts, the dialog result, modality and a close callback. It also exposes four reactive
 * command fields for close, cancel, format and reboot. The constructor body is empty, so every
 * field starts at its default. Most properties here have only setters, each raising a change
 * notification through RaiseAndSetIfChanged, while Dispose marks the instance disposed and
 * releases the held CompositeDisposable once.
 */
using GalaSoft.MvvmLight.Command;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.MVVM;
using BrireTo.SDK.LDDialogServiceStd.Interface;
using BrireTo.SDK.VelveDor.Interface;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace BrireTo.SDK.VelveDor.ViewModels.Dialogs
{
    public class SdCardErrorDialogViewModel : ReactiveObservableBase, BrireTo.SDK.LorvaDex.Interface.IAsyncInitialization, BrireTo.SDK.LDDialogServiceStd.Interface.ICustomDialogViewModel
    {
        private readonly Task _initialization;
        private bool _isDisposed;
        private IMeterViewModel? _meterVm;
        private string? _title;
        private string? _sdCardError;
        private string? _rebootOption;
        private string? _formatOption;
        private bool? _result;
        private bool _isModal;
        /// <summary>
        /// Close callback stored through the RequestClose setter.
        /// </summary>
        private System.Action? _requestClose;
        private CompositeDisposable? _disposables;
        private int _activatedCount;

        /// <summary>
        /// Public fields rather than properties; they stay null unless assigned by code outside the
        /// constructor.
        /// </summary>
        public ReactiveUI.ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> CloseCommand;
        public ReactiveUI.ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> CancelCommand;
        public ReactiveUI.ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> FormatCommand;
        public ReactiveUI.ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> RebootCommand;


        public virtual Task Initialization
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SdCardErrorDialogViewModel(IMeterViewModel mvm)
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is disposed.
        /// </summary>
        /// <value><c>true</c> if this instance is disposed; otherwise, <c>false</c>.</value>
        public bool IsDisposed
        {
            // Setter only; the state is read through _isDisposed inside the class.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _isDisposed, value);
        }

        public IMeterViewModel MeterVm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _meterVm, value);
        }

        public string? Title
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _title, value);
        }

        public string? SdCardError
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _sdCardError, value);
        }

        public string? RebootOption
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _rebootOption, value);
        }

        public string? FormatOption
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _formatOption, value);
        }

        public bool? Result
        {
            get => _result;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _result, value);
        }

        public bool IsModal
        {
            get => _isModal;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _isModal, value);
        }

        /// <summary>
        /// Setter only: stores the callback and raises a change notification.
        /// </summary>
        public System.Action RequestClose
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _requestClose, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SuppressMessage("Design", "CA1031:Do not catch general exception types", Justification = "<Pending>")]
        protected override void Dispose(bool disposing)
        {
            // Runs the body once; later calls find _isDisposed already true.
            if (!_isDisposed)
            {
                IsDisposed = true;

                // The field is cleared before disposing, so a second or reentrant call sees null
                // and disposes nothing twice.
                var d = _disposables;
                _disposables = null;
                d?.Dispose();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnActivated(CompositeDisposable d)
        {
        }
    }
}
