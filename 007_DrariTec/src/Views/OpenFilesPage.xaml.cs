using BrireTo.SDK.VelveDor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrariTec.Views
{
    /// <summary>
    /// The records of the current project, newest opened by the main page's view model.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OpenFilesPage : ContentPage
    {
        public OpenFilesPage(DevicePanelViewModel devicePanelViewModel)
        {
            InitializeComponent();
            BindingContext = devicePanelViewModel;
        }
    }
}
