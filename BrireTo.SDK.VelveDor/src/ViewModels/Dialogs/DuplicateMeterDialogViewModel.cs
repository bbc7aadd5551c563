/*
 * Holds the display text for two meters (names, keep-button labels, nickname, host and project)
 * and three commands that close a dialog with a three-state answer. Each command first stores its
 * answer in Result and then invokes RequestClose, so whatever closes the dialog can read the final
 * choice. The constructor also starts a background task, exposed as Initialization, that calls
 * InitializeDisposables and sends any exception it catches to AssemblyBridge.Unknown_Error.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.MVVM;
using BrireTo.SDK.LDDialogServiceStd.Interface;
using ReactiveUI;

namespace BrireTo.SDK.VelveDor.ViewModels.Dialogs
{


    /// <summary>
    /// Duplicate meter dialog view model.
    /// </summary>
    /// <seealso cref="ReactiveObservableBase" />
    /// <seealso cref="ICustomDialogViewModel" />
    public class DuplicateMeterDialogViewModel : ReactiveObservableBase, ICustomDialogViewModel
    {
        /// <summary>
        /// Assigned once in the constructor and exposed through the public Initialization
        /// property.
        /// </summary>
        private readonly Task _initialization;

        private string _title;

        /// <summary>
        /// The names and keep labels have private setters, so only this class can change them,
        /// while nickname, host and project have public setters that callers can fill in.
        /// </summary>
        private string _meter1Name;
        private string _meter2Name;

        private string _keepMeter1;
        private string _keepMeter2;

        private string _meterOneNickname;
        private string _meterOneHost;
        private string _meterOneProject;
        private string _meterTwoNickname;
        private string _meterTwoHost;
        private string _meterTwoProject;

        /// <summary>
        /// The backing fields for the ICustomDialogViewModel members. Result is written only by the
        /// three commands.
        /// </summary>
        private bool? _result;
        private bool _isModal;
        private Action _requestClose;

        /// <summary>
        /// _disposables is the value handed to InitializeDisposables when initialization runs.
        /// </summary>
        private CompositeDisposable _disposables;
        private int _activatedCount;

        private ReactiveCommand<Unit, Unit> _cancelCommand;
        private ReactiveCommand<Unit, Unit> _keepMeter1Command;
        private ReactiveCommand<Unit, Unit> _keepMeter2Command;

        private bool _isDisposed;

        #region Public and Internal

        /// <summary>
        /// Assigned once in the constructor, to the same task as _initialization. Awaiting it waits
        /// for the Task.Run body that calls InitializeDisposables.
        /// </summary>
        public virtual Task Initialization { get; }

        #region Properties

        public string Title
        {
            get => _title;
            set => RaiseAndSetIfChanged(ref _title, value, nameof(Title));
        }

        public string Meter1Name
        {
            get => _meter1Name;
            private set => RaiseAndSetIfChanged(ref _meter1Name, value, nameof(Meter1Name));
        }

        public string Meter2Name
        {
            get => _meter2Name;
            private set => RaiseAndSetIfChanged(ref _meter2Name, value, nameof(Meter2Name));
        }

        public string KeepMeter1
        {
            get => _keepMeter1;
            private set => RaiseAndSetIfChanged(ref _keepMeter1, value, nameof(KeepMeter1));
        }

        public string KeepMeter2
        {
            get => _keepMeter2;
            private set => RaiseAndSetIfChanged(ref _keepMeter2, value, nameof(KeepMeter2));
        }

        public string MeterOneNickname
        {
            get => _meterOneNickname;
            set => RaiseAndSetIfChanged(ref _meterOneNickname, value, nameof(MeterOneNickname));
        }

        public string MeterOneHost
        {
            get => _meterOneHost;
            set => RaiseAndSetIfChanged(ref _meterOneHost, value, nameof(MeterOneHost));
        }

        public string MeterOneProject
        {
            get => _meterOneProject;
            set => RaiseAndSetIfChanged(ref _meterOneProject, value, nameof(MeterOneProject));
        }

        public string MeterTwoNickname
        {
            get => _meterTwoNickname;
            set => RaiseAndSetIfChanged(ref _meterTwoNickname, value, nameof(MeterTwoNickname));
        }

        public string MeterTwoHost
        {
            get => _meterTwoHost;
            set => RaiseAndSetIfChanged(ref _meterTwoHost, value, nameof(MeterTwoHost));
        }

        public string MeterTwoProject
        {
            get => _meterTwoProject;
            set => RaiseAndSetIfChanged(ref _meterTwoProject, value, nameof(MeterTwoProject));
        }

        #endregion
        #region ICustomDialogViewModel

        /// <summary>
        /// null means Cancel, false means keep meter 1 and true means keep meter 2. Each command
        /// sets it before RequestClose runs, so a close handler already sees the choice.
        /// </summary>
        public bool? Result
        {
            get => _result;
            set => RaiseAndSetIfChanged(ref _result, value, nameof(Result));
        }

        public bool IsModal
        {
            get => _isModal;
            set => RaiseAndSetIfChanged(ref _isModal, value, nameof(IsModal));
        }

        /// <summary>
        /// Supplied by whoever shows the dialog. If it is null, the commands still set Result but
        /// nothing closes the dialog.
        /// </summary>
        public Action RequestClose
        {
            get => _requestClose;
            set => RaiseAndSetIfChanged(ref _requestClose, value, nameof(RequestClose));
        }

        #endregion
        #region Commands

        /// <summary>
        /// Get-only and assigned once in the constructor, so the bindings see one command instance
        /// for the life of the dialog.
        /// </summary>
        public ReactiveCommand<Unit, Unit> CancelCommand { get; }
        public ReactiveCommand<Unit, Unit> KeepMeter1Command { get; }
        public ReactiveCommand<Unit, Unit> KeepMeter2Command { get; }
        #endregion
        #region IDisposable

        public bool IsDisposed
        {
            get => _isDisposed;
            set => RaiseAndSetIfChanged(ref _isDisposed, value, nameof(IsDisposed));
        }

        #endregion
        #region Constructors and Destructors

        public DuplicateMeterDialogViewModel()
        {
            // Cancel leaves Result null, which keeps it apart from the two keep choices, both of
            // which are non-null.
            CancelCommand = ReactiveCommand.Create(() =>
            {
                Result = null;
                RequestClose?.Invoke();
            });

            // Keeping meter 1 maps to false, and keeping meter 2 (below) maps to true. Callers
            // that check Result == true therefore mean "keep meter 2".
            KeepMeter1Command = ReactiveCommand.Create(() =>
            {
                Result = false;
                RequestClose?.Invoke();
            });

            KeepMeter2Command = ReactiveCommand.Create(() =>
            {
                Result = true;
                RequestClose?.Invoke();
            });

            // Runs the setup on the thread pool so that constructing the dialog does not block.
            // Any exception that reaches the catch is reported instead of being thrown, so
            // Initialization completes rather than faulting.
            Initialization = _initialization = Task.Run(async () =>
            {
                await Task.CompletedTask; // Force the method async to return to the initialization handler

                try
                {
                    InitializeDisposables(_disposables);
                }
                catch (Exception e)
                {
                    AssemblyBridge.Unknown_Error(e);
                }
            });
        }

        #endregion
        #region Methods

        #region Protected

        /// <summary>
        /// Only forwards to the base class. This class adds no cleanup of its own.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #endregion
        #region Private

        /// <summary>
        /// Runs a task that does nothing on the thread pool inside the scope returned by
        /// BlockCount(). The using disposes that scope after the task finishes, and
        /// ConfigureAwait(true) resumes on the captured context.
        /// </summary>
        private async void InitializeDisposables(CompositeDisposable d)
        {
            using (BlockCount())
            {
                await Task.Run(async () =>
                {
                    await Task.CompletedTask; // Force the method async to return to the initialization handler
                }).ConfigureAwait(true);
            }
        }

        #endregion
        #endregion


        #endregion
    }
}
