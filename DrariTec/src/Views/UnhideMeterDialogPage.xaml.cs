using System;
using System.Collections.Generic;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.VelveDor.Services;
using BrireTo.SDK.VelveDor.ViewModels.Dialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrariTec.Views
{
    /// <summary>
    /// The unhide dialog: the hidden meters, the one tapped is chosen, to be shown again (OK) or
    /// forgotten (Forget on, OK), or Cancel.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UnhideMeterDialogPage : ContentPage
    {
        private readonly UnhideMeterDialogViewModel _dialog;

        public UnhideMeterDialogPage(UnhideMeterDialogViewModel dialog)
        {
            InitializeComponent();
            BindingContext = _dialog = dialog;
        }

        void HiddenMeters_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            _dialog.SelectedItems = e.Item is KnownMeterEntry entry ? new List<KnownMeterEntry> { entry } : null;
        }

        void Ok_Clicked(object sender, EventArgs e) => Close(true);

        void Cancel_Clicked(object sender, EventArgs e) => Close(false);

        private void Close(bool result)
        {
            _dialog.Result = result;
            DialogHostService.Instance.Close(_dialog);
        }
    }
}
