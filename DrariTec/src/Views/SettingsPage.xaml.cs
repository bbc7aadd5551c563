/*
 * Edits the device panel's list of connections from the settings page. Picking an entry adds a TCP
 * or Bluetooth connection whose monitor posts to the panel's broadcast collection. Tapping a row's
 * images removes or renames that row, and the switch and button pass meter mode settings on. Every
 * handler acts on the view model given to the constructor.
 */
using System;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.BraviRa.Monitors;
using BrireTo.SDK.ObviRa.Connection;
using BrireTo.SDK.ObviRa.Packets;
using BrireTo.SDK.ObviRa.Protocols;
using BrireTo.SDK.VelveDor.ViewModels;
using DrariTec.Connection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrariTec.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : ContentPage
    {
        DevicePanelViewModel _devicePanelViewModel { set; get; }
        public SettingsPage(DevicePanelViewModel devicePanelViewModel)
        {
            _devicePanelViewModel = devicePanelViewModel;
            // The binding context is set before the XAML is loaded, so its bindings resolve
            // against the view model from the start.
            BindingContext = devicePanelViewModel;
            InitializeComponent();
            this.FindByName<Label>("versionLabel").Text = $"{Properties.Resources.AppVersion} {AtlasAppVersion.Version}";
        }
        void EasterEgg_Tapped(object sender, EventArgs args)
        {
            // A hidden tap adds a connection entry named by this string, watched by a Sound
            // Advisor monitor.
            var easterEggUri = "eggRolls";

            _devicePanelViewModel.DevicesList.Add(new ConnectionProtocol
            {
                Name = easterEggUri,
                IconResource = "meter_icon.png",
                ConnectionMonitor = new SoundAdvisorMonitor(easterEggUri, _devicePanelViewModel.BroadcastPayloadCollection),
            });
        }

        async void Picker_SelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = (Picker)sender;
            var connectionDevice = (ConnectionProtocol)picker.SelectedItem;
            // Clearing the selection at the end raises this event again with no item, and that
            // second call stops here.
            if (connectionDevice == null)
                return;

            switch(connectionDevice.Name)
            {
                case "TCP":
                    // The name is numbered from the current TCP count, so with two TCP meters the
                    // new entry is "TCP 3"; the monitor gets the next TCP id from the context.
                    _devicePanelViewModel.DevicesList.Add( new ConnectionProtocol 
                    {
                        Name = connectionDevice.Name + $" {_devicePanelViewModel.ViewModelContext.TcpMeterCount + 1}",
                        ConnectionMonitor = new MobileTCPMonitor(_devicePanelViewModel.ViewModelContext.GetNextTcpId(), _devicePanelViewModel.BroadcastPayloadCollection),
                        IconResource = "meter_icon.png",
                    });
                    break;
                default:
                    // Any other entry is treated as Bluetooth. The user picks a device in a dialog
                    // first, and cancelling it adds nothing. The app then connects to the device,
                    // and the monitor finds the meter on that connection.
                    var dialogInfo = await _devicePanelViewModel.BluetoothService.ShowBluetoothDialog(connectionDevice.Name);
                    if (dialogInfo == BluetoothDeviceDialogInfo.Cancel)
                        break;

                    // With no meter UUID chosen, the entry is named after the picked item plus "
                    // (No Meter Assigned)"; otherwise it is the UUID followed by the Bluetooth
                    // meter count plus one.
                    _devicePanelViewModel.DevicesList.Add(new ConnectionProtocol 
                    {
                        Name = dialogInfo.SelectedUUID == null ? connectionDevice.Name + "  (No Meter Assigned)" : dialogInfo.SelectedUUID + $" {_devicePanelViewModel.ViewModelContext.BluetoothMeterCount + 1}",
                        ConnectionMonitor = new BleMonitor(new CharacteristicUUID
                        {
                            ServiceId = dialogInfo.SelectedConnection.ServiceId,
                            Characteristics = {
                                new Characteristics{ Id = dialogInfo.SelectedConnection.RecieveId},
                                new Characteristics{ Id = dialogInfo.SelectedConnection.SendId}
                            },
                            Uuid = dialogInfo.SelectedUUID
                        }, _devicePanelViewModel.BroadcastPayloadCollection)
                    });
                    // A connection is opened and handed to the service only when a meter was
                    // chosen; an unassigned entry just lists the monitor.
                    if (dialogInfo.SelectedUUID != null)
                        LDService.SetConnection(await MobileBleConnection.ConnectAsync(dialogInfo.SelectedConnection));
                    break;
            }
           
            // Resetting the selection lets the same entry be picked again later, since a change
            // event needs a new item.
            picker.SelectedItem = null;
        }

        void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Each row's image is bound to its ConnectionProtocol, which is how the tapped row is
            // found.
            var device = (ConnectionProtocol)((Image)sender).BindingContext;

            _devicePanelViewModel.DevicesList.Remove(device);

        }

        void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
        {
            var device = (ConnectionProtocol)((Image)sender).BindingContext;

            _devicePanelViewModel.RenameTitleDialog(device);

        }

        void OnlyActiveMetersModeSwitch_Toggled(object sender, ToggledEventArgs e)
        {
            _devicePanelViewModel.UseOnlyActiveMetersMode = e.Value;
        }

        void ClearInactiveMetersBtn_Clicked(object sender, EventArgs e)
        {
            _devicePanelViewModel.ClearInactiveMetersMode();
        }
    }
}
