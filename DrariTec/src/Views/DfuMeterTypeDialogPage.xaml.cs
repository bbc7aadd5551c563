using BrireTo.SDK.VelveDor.ViewModels.Dialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrariTec.Views
{
    /// <summary>
    /// The DFU meter-type dialog: the meter type a DFU image is for, with OK and Cancel.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DfuMeterTypeDialogPage : ContentPage
    {
        public DfuMeterTypeDialogPage(DfuMeterTypeDialogViewModel dialog)
        {
            InitializeComponent();
            BindingContext = dialog;
            // The dialog's commands are fields, which a binding does not reach.
            ok.Command = dialog.OkayCommand;
            cancel.Command = dialog.CancelCommand;
        }
    }
}
