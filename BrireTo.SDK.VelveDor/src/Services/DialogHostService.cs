using System;
using System.Collections.ObjectModel;
using BrireTo.SDK.LDDialogServiceStd;
using BrireTo.SDK.LDDialogServiceStd.Core;

namespace BrireTo.SDK.VelveDor.Services
{
    /// <summary>
    /// Keeps the dialogs the dialog service asks to show, for the view that shows them: a dialog
    /// stays in <see cref="OpenDialogs"/> until the view closes it (through
    /// <see cref="ILDDialogService.CloseDialog"/> or the dialog's own close), and the busy state
    /// follows the service's. It answers no dialog itself.
    /// </summary>
    public class DialogHostService
    {
        private readonly object _gate = new object();
        private ILDDialogService _dialogService;

        public static DialogHostService Instance { get; } = new DialogHostService();

        /// <summary>
        /// Raised with each request of the dialog service once it is kept here.
        /// </summary>
        public event EventHandler<DialogEventArgs> DialogChanged;

        /// <summary>
        /// The dialogs shown, the latest last.
        /// </summary>
        public ObservableCollection<object> OpenDialogs { get; } = new ObservableCollection<object>();

        public bool IsBusy { get; private set; }

        public object BusyContent { get; private set; }

        /// <summary>
        /// Starts following the application's dialog service; calling it again changes nothing.
        /// </summary>
        public void InitDialogs()
        {
            InitDialogs(Sys.DialogService);
        }

        public void InitDialogs(ILDDialogService dialogService)
        {
            if (dialogService == null)
            {
                throw new ArgumentNullException(nameof(dialogService));
            }

            lock (_gate)
            {
                if (ReferenceEquals(_dialogService, dialogService))
                {
                    return;
                }

                if (_dialogService != null)
                {
                    _dialogService.DialogRequested -= OnDialogRequested;
                }
                _dialogService = dialogService;
                _dialogService.DialogRequested += OnDialogRequested;
            }
        }

        /// <summary>
        /// Closes <paramref name="dialog"/> with the answer it holds (called by the view).
        /// </summary>
        public void Close(object dialog)
        {
            _dialogService?.CloseDialog(dialog);
        }

        private void OnDialogRequested(object sender, DialogEventArgs e)
        {
            IoC.DispatcherHelper.CheckBeginInvokeOnUi(() =>
            {
                switch (e.Event)
                {
                    case DialogEventArgs.DialogEvent.Closed:
                        OpenDialogs.Remove(e.Dialog);
                        break;
                    case DialogEventArgs.DialogEvent.BusyChanged:
                        IsBusy = _dialogService?.IsBusy ?? false;
                        BusyContent = _dialogService?.BusyContent;
                        break;
                    case DialogEventArgs.DialogEvent.Progress:
                        break;
                    default:
                        if (e.Dialog != null && !OpenDialogs.Contains(e.Dialog))
                        {
                            OpenDialogs.Add(e.Dialog);
                        }
                        break;
                }

                DialogChanged?.Invoke(this, e);
            });
        }
    }
}
