/*
 * Holds the state of a modal dialog that lists hidden meters so some can be chosen to show again.
 * The constructor copies the given entries into HiddenMetersLocal, with null or the parameterless
 * constructor giving an empty list, and fills the title and message from resources. The chosen
 * entries come back through SelectedItems, along with ForgetMeter and the dialog Result. Dispose
 * marks the instance disposed and releases the held CompositeDisposable once.
 */
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.MVVM;
using BrireTo.SDK.LDDialogServiceStd.Interface;
using BrireTo.SDK.VelveDor.Interface;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Disposables;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using static BrireTo.SDK.MimeMex.Properties.Resources;
using ReactiveUI;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Concurrency;

namespace BrireTo.SDK.VelveDor.ViewModels.Dialogs 
{
    public class UnhideMeterDialogViewModel : ReactiveObservableBase, ICustomDialogViewModel
    {
        private readonly Task _initialization;
        private string? _meterName;
        private string? _serialNumber;
        private string? _model;
        private ObservableCollection<KnownMeterEntry>? _hiddenMetersLocal;

        private bool? _result;
        private bool _isModal;
        private string _title;
        private string _message;
        private List<KnownMeterEntry>? _selectedItems;
        private bool _forgetMeter;

        private CompositeDisposable? _disposables;
        private int _activatedCount;

        private bool _isDisposed;


        /// <summary>
        /// Returns a completed task while _initialization is null, so awaiting callers carry on at
        /// once.
        /// </summary>
        public virtual Task Initialization
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _initialization ?? Task.CompletedTask;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UnhideMeterDialogViewModel()
            : this(new KnownMeterEntry[0])
        {
        }

        /// <summary>
        /// The dialog over the hidden meters <paramref name="items"/>, none chosen yet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UnhideMeterDialogViewModel(IEnumerable<KnownMeterEntry> items)
        {
            _title = GIDS_ShowHiddenMeters;
            _message = GIDS_unhideMeterListTooltip;
            // Shown modally unless a caller sets IsModal to false.
            _isModal = true;
            // The entries are copied into a new collection, so later changes to the source
            // sequence do not reach the list; null gives an empty list.
            _hiddenMetersLocal = new ObservableCollection<KnownMeterEntry>(items ?? new KnownMeterEntry[0]);
        }


        public string? MeterName
        {
            get => _meterName;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _meterName, value);
        }

        public string? SerialNumber
        {
            get => _serialNumber;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _serialNumber, value);
        }

        public string? Model
        {
            get => _model;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _model, value);
        }

        /// <summary>
        /// The list the dialog shows; replacing it raises a change notification.
        /// </summary>
        public ObservableCollection<KnownMeterEntry>? HiddenMetersLocal
        {
            get => _hiddenMetersLocal;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _hiddenMetersLocal, value);
        }

        // These properties are specific to implementing ICustomDialogViewModel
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

        public string Title
        {
            get => _title;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _title, value);
        }

        public string Message
        {
            get => _message;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _message, value);
        }

        // And implement the returned items
        public List<KnownMeterEntry>? SelectedItems
        {
            // Null until a caller sets the chosen entries.
            get => _selectedItems;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _selectedItems, value);
        }

        /// <summary>
        /// Flag returned with the selection; false unless set.
        /// </summary>
        public bool ForgetMeter
        {
            get => _forgetMeter;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _forgetMeter, value);
        }

        public bool IsDisposed
        {
            // Setter only; Dispose reads the backing field directly.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _isDisposed, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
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
        [SuppressMessage("SonarLint", "S2259:Null pointers should not be dereferenced", Justification = "<Pending>")]
        private async void OnActivated(CompositeDisposable d)
        {
        }
    }
}
