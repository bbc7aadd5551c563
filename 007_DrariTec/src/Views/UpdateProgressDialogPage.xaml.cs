using System;
using BrireTo.SDK.VelveDor.ViewModels.Dialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrariTec.Views
{
    /// <summary>
    /// The progress of a meter update: its stage, message and percentage as the meter reports them,
    /// followed while the page shows.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdateProgressDialogPage : ContentPage
    {
        private readonly UpdateProgressDialogViewModel _dialog;
        private IDisposable _activation;

        public UpdateProgressDialogPage(UpdateProgressDialogViewModel dialog)
        {
            _dialog = dialog;
            InitializeComponent();
            BindingContext = dialog;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            _activation = _activation ?? _dialog.Activator.Activate();
        }

        protected override void OnDisappearing()
        {
            _activation?.Dispose();
            _activation = null;
            base.OnDisappearing();
        }
    }
}
