using BrireTo.SDK.VelveDor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrariTec.Views
{
    /// <summary>
    /// The Bluetooth dialog: the devices found, one to pick, with OK and Cancel.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BluetoothDeviceDialogPage : ContentPage
    {
        public BluetoothDeviceDialogPage(BluetoothDeviceDialogViewModel dialog)
        {
            InitializeComponent();
            BindingContext = dialog;
        }
    }
}
