/*
 * Turns the dialogs of the dialog host and of the file dialog service into Xamarin.Forms modal
 * pages. Initialization follows the file dialog service from the container and subscribes to the
 * host's dialog changes. A change either pushes a page built for the dialog's view model or pops
 * the page bound to a closed dialog. The file service and the subscribed flag are static, so all
 * callers share one set of handlers.
 */
using BrireTo.SDK.VelveDor.Services;
using Xamarin.Forms;
using BrireTo.SDK.VelveDor.ViewModels;
using System.Linq;
using BrireTo.SDK.LDDialogServiceStd;
using BrireTo.SDK.VelveDor;
using BrireTo.SDK.LDDialogServiceStd.Core;
using BrireTo.SDK.LDDialogServiceStd.ViewModels;
using BrireTo.SDK.VelveDor.ViewModels.Dialogs;
using DrariTec.Views;

namespace DrariTec.Utilities
{
    public class DialogViewService : Page
    {
        private static bool s_following;
        private static FileDialogService s_files;

        public static void InitializeDialogs()
        {
            DialogHostService.Instance.InitDialogs();
            FollowFileDialogs(IoC.Get<FileDialogService>());
            // InitializeDialogs may be called more than once; the host and file service are set up
            // each time, but the change handler is attached only on the first call, so it never
            // runs twice per change.
            if (s_following)
                return;
            s_following = true;
            DialogHostService.Instance.DialogChanged += OnDialogChanged;
        }

        /// <summary>
        /// Shows each file-open dialog of the app's file dialog service as a modal page.
        /// </summary>
        private static void FollowFileDialogs(FileDialogService files)
        {
            // Swapping instances moves the handler: it is detached from the old service before it
            // is attached to the new one, and passing the same instance again changes nothing.
            if (files == s_files)
                return;
            if (s_files != null)
                s_files.DialogRequested -= OnFileDialogRequested;
            s_files = files;
            if (files != null)
                files.DialogRequested += OnFileDialogRequested;
        }

        private static void OnFileDialogRequested(object sender, DialogEventArgs e)
        {
            if (e.Event == DialogEventArgs.DialogEvent.ShowOpenFileDialog && e.Dialog is FileDialogViewModel dialog)
                Device.BeginInvokeOnMainThread(() => Application.Current?.MainPage?.Navigation.PushModalAsync(new FileOpenDialogPage(dialog)));
        }

        /// <summary>
        /// Shows each dialog the host keeps as a modal page made from its view model, and takes the
        /// page away when the dialog is closed.
        /// </summary>
        private static void OnDialogChanged(object sender, DialogEventArgs e)
        {
            var navigation = Application.Current?.MainPage?.Navigation;
            if (navigation == null || e.Dialog == null)
                return;

            // A dialog's page is found by its binding context, the view model it was built for.
            var shown = navigation.ModalStack.LastOrDefault(p => p.BindingContext == e.Dialog);
            if (e.Event == DialogEventArgs.DialogEvent.Closed)
            {
                // Only the topmost modal is popped, so a closed dialog whose page lies under
                // another stays on the stack.
                if (shown != null && shown == navigation.ModalStack.Last())
                    navigation.PopModalAsync();
                return;
            }

            // A dialog already shown is not pushed again, and a view model with no matching page
            // gives null and shows nothing.
            var page = shown == null ? PageFor(e.Dialog) : null;
            if (page != null)
                navigation.PushModalAsync(page);
        }

        /// <summary>
        /// The page of a dialog; a custom dialog's own close ends it in the dialog service.
        /// </summary>
        private static Page PageFor(object dialog)
        {
            if (dialog is CustomDialogViewModelBase custom)
                custom.RequestClose = () => DialogHostService.Instance.Close(custom);

            switch (dialog)
            {
                case MessageDialogViewModel message: return new MessageDialogPage(message);
                case RenameDialogViewModel rename: return new RenameDialogPage(rename);
                case BluetoothDeviceDialogViewModel bluetooth: return new BluetoothDeviceDialogPage(bluetooth);
                case UnhideMeterDialogViewModel unhide: return new UnhideMeterDialogPage(unhide);
                case DfuMeterTypeDialogViewModel dfu:
                    dfu.RequestClose = () => DialogHostService.Instance.Close(dfu);
                    return new DfuMeterTypeDialogPage(dfu);
                case UpdateProgressDialogViewModel progress:
                    progress.RequestClose = () => DialogHostService.Instance.Close(progress);
                    return new UpdateProgressDialogPage(progress);
                case PushSettingsDialogViewModel push: return new PushSettingsDialogPage(push);
                case ImportSettingsDialogViewModel import: return new ImportSettingsDialogPage(import);
                default: return null;
            }
        }
    }
}
