using BrireTo.SDK.VelveDor.ViewModels.Dialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrariTec.Views
{
    /// <summary>
    /// The import settings dialog: the meter types a settings file may be for, to check, with
    /// Import and Cancel.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImportSettingsDialogPage : ContentPage
    {
        public ImportSettingsDialogPage(ImportSettingsDialogViewModel dialog)
        {
            InitializeComponent();
            BindingContext = dialog;
        }
    }
}
