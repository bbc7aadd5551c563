using System.Linq;
using BrireTo.SDK.LDDialogServiceStd;
using BrireTo.SDK.LDDialogServiceStd.ViewModels;
using Xamarin.Forms;

namespace LDDialogServiceXF
{
    /// <summary>
    /// Shows the dialogs the dialog service asks for as modal pages of the app: a message dialog
    /// is a page with its title, its message and a button for each answer it offers, and the
    /// button tapped closes it with that answer.
    /// </summary>
    public class DialogHostService
    {
        private bool _initialized;

        public static DialogHostService Instance { get; } = new DialogHostService();

        public void InitDialogs()
        {
            if (_initialized)
                return;
            _initialized = true;
            DialogService.Default.DialogRequested += (sender, e) =>
            {
                if (e.Event == DialogEventArgs.DialogEvent.ShowMessageDialog && e.Dialog is MessageDialogViewModel message)
                    Device.BeginInvokeOnMainThread(() => Show(message));
            };
        }

        private static void Show(MessageDialogViewModel dialog)
        {
            var navigation = Application.Current?.MainPage?.Navigation;
            if (navigation == null)
                return;
            var buttons = new StackLayout { Orientation = StackOrientation.Horizontal };
            var page = new ContentPage
            {
                Title = dialog.Title,
                Content = new StackLayout { Padding = 10, Children = { new Label { Text = dialog.Message }, buttons } }
            };
            foreach (var result in dialog.Results)
            {
                var button = new Button { Text = result.ToString() };
                button.Clicked += async (s, e) =>
                {
                    dialog.Close(result);
                    if (navigation.ModalStack.LastOrDefault() == page)
                        await navigation.PopModalAsync();
                };
                buttons.Children.Add(button);
            }
            navigation.PushModalAsync(page);
        }
    }
}
