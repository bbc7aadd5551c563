/*
 * Lets the user choose which of a given set of meter types a settings file applies to, and keeps
 * Import disabled until at least one is selected. The constructors wrap each passed type in an
 * unselected SelectableMeterType and add it to an observable collection. A DynamicData pipeline
 * watches both the collection's membership and each item's Selected flag, and feeds Import's
 * can-execute. Import and Cancel store the outcome in DialogResult and pass the same value to
 * Close.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using DynamicData;
using DynamicData.Binding;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.MVVM;
using ReactiveUI;

namespace BrireTo.SDK.VelveDor.ViewModels.Dialogs
{
    /// <summary>
    /// Import settings dialog: which meter types a settings file is for. A custom dialog, closed
    /// by Import or Cancel with its result.
    /// </summary>
    /// <seealso cref="CustomDialogViewModelBase" />
    public class ImportSettingsDialogViewModel : CustomDialogViewModelBase
    {
        #region Properties

        /// <summary>
        /// Null until a command runs, then true after Import and false after Cancel.
        /// </summary>
        public bool? DialogResult
        {
            get => this._dialogResult;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.RaiseAndSetIfChanged(ref this._dialogResult, value, nameof(this.DialogResult));
        }

        public string FileName
        {
            get => this._fileName;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.RaiseAndSetIfChanged(ref this._fileName, value, nameof(this.FileName));
        }

        /// <summary>
        /// canOk is built on the instance created in the parameterless constructor, so items must
        /// be added to that instance for the Import button to track them.
        /// </summary>
        public ObservableCollection<SelectableMeterType> AvailableMeterTypes
        {
            get => this._availableMeterTypes;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.RaiseAndSetIfChanged(ref this._availableMeterTypes, value, nameof(this.AvailableMeterTypes));
        }

        public ICommand ImportCommand { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public ICommand CancelCommand { [MethodImpl(MethodImplOptions.NoInlining)] get; }

        #endregion
        #region Fields

        private ObservableCollection<SelectableMeterType> _availableMeterTypes;
        private string _fileName;
        private bool? _dialogResult;
        private CompositeDisposable _disposables;
        private readonly ICommand _importCommand;
        private readonly ICommand _cancelCommand;
        private bool _isDisposed;

        #endregion
        #region Constructors and Destructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImportSettingsDialogViewModel()
        {
            this._availableMeterTypes = new ObservableCollection<SelectableMeterType>();

            // AutoRefresh re-emits whenever an item's Selected changes, and ToCollection passes
            // the whole current list each time. For example, [A unselected, B selected] gives
            // true, both unselected gives false, and an empty list gives false.
            var canOk = this._availableMeterTypes
                .ToObservableChangeSet()
                .AutoRefresh(m => m.Selected)
                .ToCollection()
                .Select(availableMeterTypes => availableMeterTypes.Any(m => m.Selected));

            this.ImportCommand = ReactiveCommand.Create(
                () => { this.DialogResult = true; this.Close(true); },
                canOk);

            // Cancel is always executable, so the dialog can be left even when nothing is
            // selected.
            this.CancelCommand = ReactiveCommand.Create(
                () => { this.DialogResult = false; this.Close(false); },
                Observable.Return(true));
        }

        /// <summary>
        /// Chains to this() first so that the collection and commands exist before items are added.
        /// FileName keeps only the bare name, so "C:\setups\site.json" becomes "site". Null types
        /// leave the list empty, which keeps Import disabled. Repeated types become separate items.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImportSettingsDialogViewModel(string fileName, params MeterType[] types)
            : this()
        {
            this.FileName = Path.GetFileNameWithoutExtension(fileName);

            if (types != null)
            {
                foreach (var type in types)
                {
                    this._availableMeterTypes.Add(new SelectableMeterType
                    {
                        Type = type,
                        Selected = false,
                    });
                }
            }
        }

        /// <summary>
        /// Null stays null through ?., so it reaches the null check in the params overload.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImportSettingsDialogViewModel(string fileName, System.Collections.Generic.IEnumerable<MeterType> types)
            : this(fileName, types?.ToArray())
        {
            // Intentional: shunt to "params" version above...
        }
        #endregion

        #region Methods

        #region IDisposable

        public bool IsDisposed
        {
            get => this._isDisposed;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.RaiseAndSetIfChanged(ref this._isDisposed, value);
        }

        #endregion
        #region Protected

        /// <summary>
        /// When disposing is false, it returns right after the base call and skips the managed-only
        /// part.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (!disposing)
            {
                return;
            }

            // Empty - hook to ensure we get called
        }

        #endregion
        #endregion
    }
}
