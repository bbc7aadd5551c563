using System;
using System.Threading.Tasks;

namespace BrireTo.SDK.LDDialogServiceStd.Core
{
    /// <summary>
    /// A dialog request or change for the view to show.
    /// </summary>
    public class DialogEventArgs : EventArgs
    {
        public enum DialogEvent
        {
            ShowMessageDialog,
            ShowCustomDialog,
            ShowOpenFileDialog,
            ShowSaveFileDialog,
            Progress,
            BusyChanged,
            Closed
        }

        public DialogEventArgs(DialogEvent dialogEvent, object dialog = null)
        {
            Event = dialogEvent;
            Dialog = dialog;
        }

        public DialogEvent Event { get; }

        /// <summary>
        /// The dialog's view model; null for events about no dialog (progress, busy).
        /// </summary>
        public object Dialog { get; }
    }

    /// <summary>
    /// Something that asks a view to show messages by raising dialog events.
    /// </summary>
    public interface IShowMessage
    {
        Task TriggerDialogEvent(DialogEventArgs args);
    }
}
