using System;
using System.Collections.Concurrent;
using System.Reactive.Linq;
using System.Threading.Tasks;
using BrireTo.SDK.LDDialogServiceStd.Core;
using BrireTo.SDK.LDDialogServiceStd.Interface;
using BrireTo.SDK.LDDialogServiceStd.ViewModels;

namespace BrireTo.SDK.LDDialogServiceStd
{
    /// <summary>
    /// The dialog service without a screen of its own: it keeps the busy state and the open dialogs,
    /// raises <see cref="DialogRequested"/> for the view that shows them, and hands back the answers
    /// the view closes them with. It never answers a dialog itself.
    /// </summary>
    public class DialogService : ILDDialogService
    {
        private readonly object _lock = new object();
        private readonly ConcurrentDictionary<object, TaskCompletionSource<bool>> _open =
            new ConcurrentDictionary<object, TaskCompletionSource<bool>>();
        private bool _isBusy;
        private object _busyContent;

        /// <summary>
        /// The service of the application.
        /// </summary>
        public static DialogService Default { get; } = new DialogService();

        public event EventHandler<DialogEventArgs> DialogRequested;

        public bool IsBusy
        {
            get { lock (_lock) return _isBusy; }
        }

        public object BusyContent
        {
            get { lock (_lock) return _busyContent; }
        }

        public string Enabled => IsBusy ? bool.TrueString : bool.FalseString;

        /// <summary>
        /// The dialogs the view has not closed yet.
        /// </summary>
        public int OpenDialogCount => _open.Count;

        public void StartBusy(object content = null)
        {
            lock (_lock)
            {
                _isBusy = true;
                _busyContent = content;
            }
            Raise(DialogEventArgs.DialogEvent.BusyChanged, content);
        }

        public void StopBusy()
        {
            lock (_lock)
            {
                if (!_isBusy)
                    return;

                _isBusy = false;
                _busyContent = null;
            }
            Raise(DialogEventArgs.DialogEvent.BusyChanged);
        }

        public async Task<LDMessageBoxResult> ShowMessageDialog(MessageDialogViewModel dialog)
        {
            if (dialog == null)
                throw new ArgumentNullException(nameof(dialog));

            Raise(DialogEventArgs.DialogEvent.ShowMessageDialog, dialog);
            var result = await dialog.WhenClosed.ConfigureAwait(false);
            Raise(DialogEventArgs.DialogEvent.Closed, dialog);
            return result;
        }

        public async Task<bool?> MessageHandle(ICustomDialogViewModel dialog, object owner, string title)
        {
            if (dialog == null)
                throw new ArgumentNullException(nameof(dialog));

            var closed = _open.GetOrAdd(dialog, _ => new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously));
            Raise(DialogEventArgs.DialogEvent.ShowCustomDialog, dialog);
            await closed.Task.ConfigureAwait(false);
            Raise(DialogEventArgs.DialogEvent.Closed, dialog);
            return dialog.Result;
        }

        public Task<bool?> ShowCustomModalDialog(ICustomDialogViewModel dialog)
        {
            if (dialog == null)
                throw new ArgumentNullException(nameof(dialog));

            dialog.IsModal = true;
            return MessageHandle(dialog, null, null);
        }

        public void CloseDialog(object dialog)
        {
            if (dialog is MessageDialogViewModel message)
            {
                message.Close(message.DialogResult);
                return;
            }

            if (dialog != null && _open.TryRemove(dialog, out var closed))
                closed.TrySetResult(true);
        }

        /// <summary>
        /// Shows the busy indicator with <paramref name="content"/> while <paramref name="isBusy"/>
        /// says busy; ends when the first busy spell is over or the sequence ends.
        /// </summary>
        public async Task BusyDialogHandle(IObservable<bool> isBusy, object owner, string title, object content)
        {
            if (isBusy == null)
                throw new ArgumentNullException(nameof(isBusy));

            var wasBusy = false;
            try
            {
                await isBusy
                    .Do(busy =>
                    {
                        if (busy)
                            StartBusy(content);
                        else
                            StopBusy();
                        wasBusy |= busy;
                    })
                    .TakeWhile(busy => busy || !wasBusy)
                    .DefaultIfEmpty()
                    .LastOrDefaultAsync();
            }
            finally
            {
                StopBusy();
            }
        }

        private void Raise(DialogEventArgs.DialogEvent dialogEvent, object dialog = null)
        {
            DialogRequested?.Invoke(this, new DialogEventArgs(dialogEvent, dialog));
        }
    }

    /// <summary>
    /// Asks the view that listens to it for files to open or save, and hands back the user's choice.
    /// </summary>
    public class FileDialogService
    {
        public event EventHandler<DialogEventArgs> DialogRequested;

        /// <summary>
        /// True when the user chose files (in the dialog's FullFileNames), false when cancelled.
        /// </summary>
        public Task<bool?> ShowOpenDialog(FileDialogViewModel dialog) =>
            Show(DialogEventArgs.DialogEvent.ShowOpenFileDialog, dialog);

        public Task<bool?> ShowSaveDialog(FileDialogViewModel dialog) =>
            Show(DialogEventArgs.DialogEvent.ShowSaveFileDialog, dialog);

        private async Task<bool?> Show(DialogEventArgs.DialogEvent dialogEvent, FileDialogViewModel dialog)
        {
            if (dialog == null)
                throw new ArgumentNullException(nameof(dialog));

            await dialog.Initialization.ConfigureAwait(false);
            DialogRequested?.Invoke(this, new DialogEventArgs(dialogEvent, dialog));
            return await dialog.WhenClosed.ConfigureAwait(false);
        }
    }
}
