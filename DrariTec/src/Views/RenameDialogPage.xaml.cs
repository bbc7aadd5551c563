using BrireTo.SDK.VelveDor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrariTec.Views
{
    /// <summary>
    /// The rename dialog: the name to give, with OK and Cancel.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RenameDialogPage : ContentPage
    {
        public RenameDialogPage(RenameDialogViewModel dialog)
        {
            InitializeComponent();
            BindingContext = dialog;
        }
    }
}
