using System;
using BrireTo.SDK.LDDialogServiceStd.Interface;
using BrireTo.SDK.LorvaDex.MVVM;

namespace BrireTo.SDK.VelveDor.ViewModels.Dialogs
{
    /// <summary>
    /// What every custom dialog keeps: its result, whether it is modal, and how its view is closed.
    /// </summary>
    public abstract class CustomDialogViewModelBase : ReactiveObservableBase, ICustomDialogViewModel
    {
        private bool? _result;
        private bool _isModal;
        private Action _requestClose;

        public bool? Result
        {
            get => _result;
            set => RaiseAndSetIfChanged(ref _result, value);
        }

        public bool IsModal
        {
            get => _isModal;
            set => RaiseAndSetIfChanged(ref _isModal, value);
        }

        /// <summary>
        /// Set by the view: closes the dialog's view.
        /// </summary>
        public Action RequestClose
        {
            get => _requestClose;
            set => RaiseAndSetIfChanged(ref _requestClose, value);
        }

        /// <summary>
        /// Ends the dialog with the result and closes its view.
        /// </summary>
        protected void Close(bool result)
        {
            Result = result;
            RequestClose?.Invoke();
        }
    }
}
