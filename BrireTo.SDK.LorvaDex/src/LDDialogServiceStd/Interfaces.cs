using System;
using System.Threading.Tasks;
using BrireTo.SDK.LDDialogServiceStd.Core;
using BrireTo.SDK.LDDialogServiceStd.Interface;
using BrireTo.SDK.LDDialogServiceStd.ViewModels;

namespace BrireTo.SDK.LDDialogServiceStd
{
    /// <summary>
    /// Tells whether the busy indicator shows: "True" or "False".
    /// </summary>
    public interface IBusyIndicator
    {
        string Enabled { get; }
    }

    /// <summary>
    /// Shows dialogs through the view that listens to it: each request is raised as
    /// <see cref="DialogRequested"/>, and the returned task ends when the view closes the dialog with
    /// the user's answer.
    /// </summary>
    public interface ILDDialogService : IBusyIndicator
    {
        event EventHandler<DialogEventArgs> DialogRequested;

        bool IsBusy { get; }

        object BusyContent { get; }

        void StartBusy(object content = null);

        void StopBusy();

        Task<LDMessageBoxResult> ShowMessageDialog(MessageDialogViewModel dialog);

        Task<bool?> MessageHandle(ICustomDialogViewModel dialog, object owner, string title);

        Task<bool?> ShowCustomModalDialog(ICustomDialogViewModel dialog);

        Task BusyDialogHandle(IObservable<bool> isBusy, object owner, string title, object content);

        /// <summary>
        /// Called by the view when the user closed the dialog.
        /// </summary>
        void CloseDialog(object dialog);
    }
}
