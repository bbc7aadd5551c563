using System;
using System.Reactive;
using BrireTo.SDK.LDDialogServiceStd.Interface;
using BrireTo.SDK.LorvaDex.MVVM;
using BrireTo.SDK.VelveDor.Interface;
using ReactiveUI;

namespace BrireTo.SDK.VelveDor.ViewModels.Dialogs
{
    /// <summary>
    /// Asks the user whether to update a meter. The view shows it; <see cref="UpdateCommand"/>
    /// closes it with true, <see cref="CancelCommand"/> with false.
    /// </summary>
    public class UpdateMeterDialogViewModel : CustomDialogViewModelBase
    {
        private string _title;
        private string _message;

        public UpdateMeterDialogViewModel(IMeterViewModel meter)
        {
            Meter = meter ?? throw new ArgumentNullException(nameof(meter));
            _title = $"{meter.DisplayName} ({meter.Label})";
            _message = $"{meter.OldVersion} -> {meter.NewVersion}";

            UpdateCommand = ReactiveCommand.Create(() => Close(true));
            CancelCommand = ReactiveCommand.Create(() => Close(false));
        }

        /// <summary>
        /// The meter to update.
        /// </summary>
        public IMeterViewModel Meter { get; }

        public string Title
        {
            get => _title;
            set => RaiseAndSetIfChanged(ref _title, value);
        }

        /// <summary>
        /// The versions before and after the update.
        /// </summary>
        public string Message
        {
            get => _message;
            set => RaiseAndSetIfChanged(ref _message, value);
        }

        public ReactiveCommand<Unit, Unit> UpdateCommand { get; }

        public ReactiveCommand<Unit, Unit> CancelCommand { get; }
    }
}
