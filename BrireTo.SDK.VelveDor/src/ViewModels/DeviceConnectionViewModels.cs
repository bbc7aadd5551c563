using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using BrireTo.SDK.BraviRa.Monitors;
using BrireTo.SDK.LDDialogServiceStd;
using BrireTo.SDK.LDDialogServiceStd.Interface;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.MVVM;
using BrireTo.SDK.ObviRa.Connection;
using BrireTo.SDK.ObviRa.Protocols;
using BrireTo.SDK.VelveDor.Interface;
using BrireTo.SDK.VelveDor.ViewModels.Dialogs;
using GalaSoft.MvvmLight.Command;
using ReactiveUI;

namespace BrireTo.SDK.VelveDor.ViewModels
{
    /// <summary>
    /// The picture a device row shows: connected, not connected, or its logs.
    /// </summary>
    public enum ImageConnectionState
    {
        Connected,
        Disconnected,
        Logs
    }

    /// <summary>
    /// One device the user added to the panel: what it is called, how it is reached and the page
    /// that shows it.
    /// </summary>
    public class DeviceItemViewModel : ReactiveObservableBase
    {
        private string _name;
        private string _connectionType;
        private string _pageName;
        private ImageConnectionState _stateImage = ImageConnectionState.Disconnected;
        private string _status;
        private IMeterViewModel _meter;

        public string Name
        {
            get => _name;
            set => RaiseAndSetIfChanged(ref _name, value);
        }

        public string ConnectionType
        {
            get => _connectionType;
            set => RaiseAndSetIfChanged(ref _connectionType, value);
        }

        /// <summary>
        /// The name of the page that shows the device.
        /// </summary>
        public string PageName
        {
            get => _pageName;
            set => RaiseAndSetIfChanged(ref _pageName, value);
        }

        public ImageConnectionState StateImage
        {
            get => _stateImage;
            set => RaiseAndSetIfChanged(ref _stateImage, value);
        }

        /// <summary>
        /// What the monitors last told of the device: <see cref="NotFound"/>, <see cref="Found"/>
        /// or <see cref="Lost"/>.
        /// </summary>
        public string Status
        {
            get => _status;
            set => RaiseAndSetIfChanged(ref _status, value);
        }

        public const string NotFound = "not found";
        public const string Found = "found";
        public const string Lost = "lost";

        /// <summary>
        /// The known meter the row stands for; null for a device of another kind.
        /// </summary>
        public KnownMeterEntry Entry { get; set; }

        /// <summary>
        /// The meter's view model, made from its model when it was first found.
        /// </summary>
        public IMeterViewModel Meter
        {
            get => _meter;
            set => RaiseAndSetIfChanged(ref _meter, value);
        }
    }

    /// <summary>
    /// The devices the user added.
    /// </summary>
    public class DeviceItemCollection : ObservableCollection<DeviceItemViewModel>
    {
        /// <summary>
        /// Takes the device off the list and lets it go; false when it was not on it.
        /// </summary>
        public bool RemoveInternal(DeviceItemViewModel item)
        {
            if (item == null || !Remove(item))
            {
                return false;
            }

            item.Dispose();
            return true;
        }
    }

    /// <summary>
    /// Counts the panel's connections by kind and numbers the TCP ones.
    /// </summary>
    public class DeviceViewModelContext
    {
        private readonly ObservableCollection<ConnectionProtocol> _devices;
        private int _lastTcpId;

        public DeviceViewModelContext(ObservableCollection<ConnectionProtocol> devices)
        {
            _devices = devices ?? throw new ArgumentNullException(nameof(devices));
        }

        public int TcpMeterCount => _devices.Count(d => d.ConnectionMonitor is TcpMonitor);

        public int BluetoothMeterCount => _devices.Count(d => d.ConnectionMonitor is BleMonitor);

        /// <summary>
        /// An id no TCP connection of the panel had: above the count of TCP connections and the ids
        /// given before.
        /// </summary>
        public int GetNextTcpId()
        {
            int last;
            int next;
            do
            {
                last = Volatile.Read(ref _lastTcpId);
                next = Math.Max(last, TcpMeterCount) + 1;
            }
            while (Interlocked.CompareExchange(ref _lastTcpId, next, last) != last);
            return next;
        }
    }

    /// <summary>
    /// A Bluetooth LE device the user can pick: its id, and the service and characteristics the
    /// meter talks over.
    /// </summary>
    public class BluetoothConnectionInfo
    {
        public string Uuid { get; set; }

        public string Name { get; set; }

        public string ServiceId { get; set; }

        /// <summary>
        /// The characteristic the meter's answers come in on.
        /// </summary>
        public string RecieveId { get; set; }

        /// <summary>
        /// The characteristic commands are written to.
        /// </summary>
        public string SendId { get; set; }

        public override string ToString() => Name ?? Uuid ?? string.Empty;
    }

    /// <summary>
    /// What the user picked in the Bluetooth dialog; <see cref="Cancel"/> when nothing.
    /// </summary>
    public class BluetoothDeviceDialogInfo
    {
        public static readonly BluetoothDeviceDialogInfo Cancel = new BluetoothDeviceDialogInfo(null, null);

        public BluetoothDeviceDialogInfo(string selectedUuid, BluetoothConnectionInfo selectedConnection)
        {
            SelectedUUID = selectedUuid;
            SelectedConnection = selectedConnection;
        }

        public string SelectedUUID { get; }

        public BluetoothConnectionInfo SelectedConnection { get; }
    }

    /// <summary>
    /// Lists the Bluetooth LE devices (the view fills <see cref="Devices"/> as it finds them) and
    /// lets the user pick one.
    /// </summary>
    public class BluetoothDeviceDialogViewModel : CustomDialogViewModelBase
    {
        private BluetoothConnectionInfo _selectedConnection;

        public BluetoothDeviceDialogViewModel(string connectionName)
        {
            ConnectionName = connectionName;
            var canPick = this.WhenAnyValue(x => x.SelectedConnection).Select(c => c != null);
            OkCommand = ReactiveCommand.Create(() => Close(true), canPick);
            CancelCommand = ReactiveCommand.Create(() => Close(false));
        }

        /// <summary>
        /// The kind of connection the device is for.
        /// </summary>
        public string ConnectionName { get; }

        public ObservableCollection<BluetoothConnectionInfo> Devices { get; } = new ObservableCollection<BluetoothConnectionInfo>();

        public BluetoothConnectionInfo SelectedConnection
        {
            get => _selectedConnection;
            set
            {
                RaiseAndSetIfChanged(ref _selectedConnection, value);
                RaisePropertyChanged(nameof(SelectedUUID));
            }
        }

        public string SelectedUUID => _selectedConnection?.Uuid;

        public ReactiveCommand<Unit, Unit> OkCommand { get; }

        public ReactiveCommand<Unit, Unit> CancelCommand { get; }
    }

    /// <summary>
    /// Picks Bluetooth LE devices for the panel.
    /// </summary>
    public interface IBluetoothService
    {
        /// <summary>
        /// Asks the user for a device to connect as <paramref name="connectionName"/>;
        /// <see cref="BluetoothDeviceDialogInfo.Cancel"/> when the user picked none.
        /// </summary>
        Task<BluetoothDeviceDialogInfo> ShowBluetoothDialog(string connectionName);
    }

    /// <summary>
    /// Shows the Bluetooth dialog through the dialog service and hands back the user's pick.
    /// </summary>
    public class BluetoothService : IBluetoothService
    {
        private readonly ILDDialogService _dialogService;

        public BluetoothService(ILDDialogService dialogService)
        {
            _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
        }

        public async Task<BluetoothDeviceDialogInfo> ShowBluetoothDialog(string connectionName)
        {
            var dialog = new BluetoothDeviceDialogViewModel(connectionName);
            bool? result = await _dialogService.ShowCustomModalDialog(dialog).ConfigureAwait(false);
            if (result != true || dialog.SelectedConnection == null)
            {
                return BluetoothDeviceDialogInfo.Cancel;
            }

            return new BluetoothDeviceDialogInfo(dialog.SelectedUUID, dialog.SelectedConnection);
        }
    }

    /// <summary>
    /// Asks for a new name.
    /// </summary>
    public class RenameDialogViewModel : CustomDialogViewModelBase
    {
        private string _title;
        private string _newName;

        public RenameDialogViewModel()
        {
            var canRename = this.WhenAnyValue(x => x.NewName).Select(n => !string.IsNullOrWhiteSpace(n));
            OkCommand = ReactiveCommand.Create(() => Close(true), canRename);
            CancelCommand = ReactiveCommand.Create(() => Close(false));
        }

        public string Title
        {
            get => _title;
            set => RaiseAndSetIfChanged(ref _title, value);
        }

        public string NewName
        {
            get => _newName;
            set => RaiseAndSetIfChanged(ref _newName, value);
        }

        public ReactiveCommand<Unit, Unit> OkCommand { get; }

        public ReactiveCommand<Unit, Unit> CancelCommand { get; }
    }
}
