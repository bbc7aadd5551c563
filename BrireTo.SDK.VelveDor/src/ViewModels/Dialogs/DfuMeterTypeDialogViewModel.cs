using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DynamicData.Binding;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.MVVM;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.LDDialogServiceStd.Interface;
using BrireTo.SDK.VelveDor.Interface;
using ReactiveUI;

namespace BrireTo.SDK.VelveDor.ViewModels.Dialogs
{
    /// <summary>
    /// DFU meter type dialog view model.
    /// </summary>
    public partial class DfuMeterTypeDialogViewModel : ReactiveObservableBase, IAsyncInitialization, ICustomDialogViewModel
    {
        #region Properties

        // ReSharper disable once UnusedMember.Global
        public virtual Task Initialization { [MethodImpl(MethodImplOptions.NoInlining)] get => this._initialization; }

        public bool IsDisposed
        {
            get => this._isDisposed;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.RaiseAndSetIfChanged(ref this._isDisposed, value, nameof(this.IsDisposed));
        }

        public IDeviceContainer DevPanelVm
        {
            get => this._devPanelVm;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.RaiseAndSetIfChanged(ref this._devPanelVm, value, nameof(this.DevPanelVm));
        }

        public string Title
        {
            get => this._title;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.RaiseAndSetIfChanged(ref this._title, value, nameof(this.Title));
        }

        public string UnknownDfu
        {
            get => this._unknownDfu;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.RaiseAndSetIfChanged(ref this._unknownDfu, value, nameof(this.UnknownDfu));
        }

        public string SelectType
        {
            get => this._selectType;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.RaiseAndSetIfChanged(ref this._selectType, value, nameof(this.SelectType));
        }

        public bool IsM730Checked
        {
            get => this._isM730Checked;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.RaiseAndSetIfChanged(ref this._isM730Checked, value, nameof(this.IsM730Checked));
        }

        public bool IsMx21Checked
        {
            get => this._isMx21Checked;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.RaiseAndSetIfChanged(ref this._isMx21Checked, value, nameof(this.IsMx21Checked));
        }

        public ICollection<SelectableItem> DfuMeterTypes
        {
            get => this._dfuMeterTypes;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.RaiseAndSetIfChanged(ref this._dfuMeterTypes, value, nameof(this.DfuMeterTypes));
        }

        public MeterType SelectedDfuMeterType
        {
            get => this._selectedDfuMeterType;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.RaiseAndSetIfChanged(ref this._selectedDfuMeterType, value, nameof(this.SelectedDfuMeterType));
        }

        public bool? Result
        {
            get => this._result;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.RaiseAndSetIfChanged(ref this._result, value, nameof(this.Result));
        }

        public bool IsModal
        {
            get => this._isModal;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.RaiseAndSetIfChanged(ref this._isModal, value, nameof(this.IsModal));
        }

        public Action RequestClose
        {
            get => this._requestClose;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.RaiseAndSetIfChanged(ref this._requestClose, value, nameof(this.RequestClose));
        }

        #endregion
        #region Fields

        private readonly Task _initialization;
        private bool _isDisposed;
        private IDeviceContainer _devPanelVm;

        private string _title;
        private string _unknownDfu;
        private string _selectType;

        private bool _isM730Checked;
        private bool _isMx21Checked;

        private ICollection<SelectableItem> _dfuMeterTypes;
        private MeterType _selectedDfuMeterType;

#pragma warning disable SA1214 // Readonly fields must appear before non-readonly fields
        private CompositeDisposable _disposables;
#pragma warning restore SA1214 // Readonly fields must appear before non-readonly fields

        private int _activatedCount;

        public ReactiveCommand<Unit, Unit> CancelCommand;
        public ReactiveCommand<Unit, Unit> CloseCommand;
        public ReactiveCommand<Unit, Unit> OkayCommand;

        private bool? _result;
        private bool _isModal;
        private Action _requestClose;

        #endregion

        #region Constructors and Destructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DfuMeterTypeDialogViewModel(IDeviceContainer devPanel)
        {
            this._isM730Checked = true;

            this.CancelCommand = ReactiveCommand.Create(() =>
            {
                if (this._isM730Checked)
                {
                    this.SelectedDfuMeterType = MeterType.M250;
                }
                else if (this._isMx21Checked)
                {
                    this.SelectedDfuMeterType = MeterType.Mx21;
                }

                this.Result = false;

                this.RequestClose?.Invoke();
            });

            this.CloseCommand = ReactiveCommand.Create(() =>
            {
                if (this._isM730Checked)
                {
                    this.SelectedDfuMeterType = MeterType.M250;
                }
                else if (this._isMx21Checked)
                {
                    this.SelectedDfuMeterType = MeterType.Mx21;
                }

                this.Result = false;

                this.RequestClose?.Invoke();
            });

            this.OkayCommand = ReactiveCommand.Create(() =>
            {
                if (this._isM730Checked)
                {
                    this.SelectedDfuMeterType = MeterType.M250;
                }
                else if (this._isMx21Checked)
                {
                    this.SelectedDfuMeterType = MeterType.Mx21;
                }

                this.Result = true;

                this.RequestClose?.Invoke();
            });

            this.DfuMeterTypes = new List<SelectableItem>
            {
                new SelectableItem(MeterType.M250.ShortName(), MeterType.M250, _ =>
                {
                    this.SelectedDfuMeterType = MeterType.M250;
                    this.IsM730Checked = true;
                    this.IsMx21Checked = false;
                }),
                new SelectableItem(MeterType.Mx21.ShortName(), MeterType.Mx21, _ =>
                {
                    this.SelectedDfuMeterType = MeterType.Mx21;
                    this.IsM730Checked = false;
                    this.IsMx21Checked = true;
                }),
            };

            this._initialization = this.InitializeAsync();
        }
        #endregion

        #region Methods

        #region Protected

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // Empty - just needed to get disposing
        }

        #endregion
        #region Private

        [MethodImpl(MethodImplOptions.NoInlining)]
        private async void InitializeDisposables(CompositeDisposable d)
        {
            try
            {
                await Task.Run(() =>
                {
                    // These two need to fire together, but we need to avoid a cyclic dependency for the initialization to fire
                    this.WhenAnyValue(x => x.IsM730Checked)
                        .Sample(TimeSpan.FromMilliseconds(100)) // Small delay to ensure OneWayBound View updates happen first
                        .Where(y => y).ObserveOn(RxApp.MainThreadScheduler) // Only react when checked
                        .Subscribe(this.UpdateIsM730Checked)
                        .DisposeWith(this._disposables);
                    this.WhenAnyValue(x => x.IsMx21Checked)
                        .Sample(TimeSpan.FromMilliseconds(100)) // Small delay to ensure OneWayBound View updates happen first
                        .Where(y => y).ObserveOn(RxApp.MainThreadScheduler) // Only react when checked
                        .Subscribe(this.UpdateIsMx21Checked)
                        .DisposeWith(this._disposables);
                }).ConfigureAwait(true);
            }
            catch (Exception)
            {
#if DEBUG
                System.Diagnostics.Debugger.Break();
#endif
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateIsM730Checked(bool y)
        {
            if (this.SelectedDfuMeterType == MeterType.M250)
            {
                return;
            }

            this.SelectedDfuMeterType = MeterType.M250;
            this.IsMx21Checked = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateIsMx21Checked(bool y)
        {
            if (this.SelectedDfuMeterType == MeterType.Mx21)
            {
                return;
            }

            this.SelectedDfuMeterType = MeterType.Mx21;
            this.IsM730Checked = false;
        }
        #endregion

        #endregion
    }
}
