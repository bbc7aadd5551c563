using System;
using BrireTo.SDK.VelveDor.Services;
using BrireTo.SDK.VelveDor.ViewModels.Dialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrariTec.Views
{
    /// <summary>
    /// The push settings dialog: the file to push, the meters of its type to check, each with its
    /// step or outcome, the progress and status, Push, and Cancel (while pushing) or Close.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PushSettingsDialogPage : ContentPage
    {
        private readonly PushSettingsDialogViewModel _dialog;
        private IDisposable _activation;

        public PushSettingsDialogPage(PushSettingsDialogViewModel dialog)
        {
            _dialog = dialog;
            InitializeComponent();
            BindingContext = dialog;
            _activation = dialog.Activator.Activate();
        }

        void CancelClose_Clicked(object sender, EventArgs e)
        {
            if (!_dialog.cancelCloseButtonIsClose)
            {
                _dialog.CancelInProgressPushes();
                return;
            }
            _dialog.Result = true;
            _activation?.Dispose();
            _activation = null;
            DialogHostService.Instance.Close(_dialog);
        }
    }
}
