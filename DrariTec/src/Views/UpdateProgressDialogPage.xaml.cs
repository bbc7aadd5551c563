using System;
using BrireTo.SDK.VelveDor.ViewModels.Dialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrariTec.Views
{
    /// <summary>
    /// The progress of a meter update: its stage, message and percentage as the meter reports them,
    /// followed until the page goes.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdateProgressDialogPage : ContentPage
    {
        private IDisposable _activation;

        public UpdateProgressDialogPage(UpdateProgressDialogViewModel dialog)
        {
            InitializeComponent();
            BindingContext = dialog;
            // The page is made to show the dialog, so the dialog is active from the start.
            _activation = dialog.Activator.Activate();
        }

        protected override void OnDisappearing()
        {
            _activation?.Dispose();
            _activation = null;
            base.OnDisappearing();
        }
    }
}
