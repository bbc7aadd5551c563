using System.Linq;
using BrireTo.SDK.VelveDor.ViewModels;
using DrariTec.Connection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrariTec.Views
{
    /// <summary>
    /// The Bluetooth dialog: the devices the phone's Bluetooth finds, one to pick, with OK and Cancel.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BluetoothDeviceDialogPage : ContentPage
    {
        private readonly BluetoothDeviceDialogViewModel _dialog;

        public BluetoothDeviceDialogPage(BluetoothDeviceDialogViewModel dialog)
        {
            InitializeComponent();
            BindingContext = _dialog = dialog;
            Scan();
        }

        /// <summary>
        /// Lists the devices the phone's Bluetooth finds.
        /// </summary>
        private async void Scan()
        {
            var bluetooth = DependencyService.Get<IPhoneBluetooth>();
            if (bluetooth == null)
                return;

            foreach (var device in await bluetooth.ScanAsync())
            {
                if (!_dialog.Devices.Any(d => d.Uuid == device.Uuid))
                    _dialog.Devices.Add(device);
            }
        }
    }
}
