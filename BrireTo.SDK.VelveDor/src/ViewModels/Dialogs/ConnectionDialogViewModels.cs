using System;
using System.Reactive;
using System.Windows.Input;
using BrireTo.SDK.LDDialogServiceStd.Interface;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.MVVM;
using GalaSoft.MvvmLight.Command;
using ReactiveUI;

namespace BrireTo.SDK.VelveDor.ViewModels.Dialogs
{
    /// <summary>
    /// The TCP address of a meter to connect: host, port and how. <see cref="onOk"/> accepts it.
    /// </summary>
    public class ModifyConnectionDialogViewModel : CustomDialogViewModelBase
    {
        private string _host;
        private int _port = KnownMeterEntry.DefaultTcpPort;
        private bool? _secure;
        private bool _fixedSite;
        private string _nickname;

        /// <summary>
        /// Raised when the user accepted the address.
        /// </summary>
        public event EventHandler Accepted;

        public string Host
        {
            get => _host;
            set => RaiseAndSetIfChanged(ref _host, value);
        }

        public int Port
        {
            get => _port;
            set => RaiseAndSetIfChanged(ref _port, value);
        }

        /// <summary>
        /// Whether the connection is encrypted; null lets the meter decide: one at the secure port
        /// is.
        /// </summary>
        public bool? Secure
        {
            get => _secure;
            set => RaiseAndSetIfChanged(ref _secure, value);
        }

        /// <summary>
        /// Whether the meter stays at this address.
        /// </summary>
        public bool FixedSite
        {
            get => _fixedSite;
            set => RaiseAndSetIfChanged(ref _fixedSite, value);
        }

        public string Nickname
        {
            get => _nickname;
            set => RaiseAndSetIfChanged(ref _nickname, value);
        }

        /// <summary>
        /// Whether the address can be connected to: a host and a port in range.
        /// </summary>
        public bool IsValid => !string.IsNullOrWhiteSpace(_host) && _port > 0 && _port <= ushort.MaxValue;

        /// <summary>
        /// Accepts the address when it is valid; closes the dialog either way with the answer.
        /// </summary>
        public void onOk()
        {
            Result = IsValid;
            if (IsValid)
            {
                Accepted?.Invoke(this, EventArgs.Empty);
            }
            RequestClose?.Invoke();
        }

        public void onCancel()
        {
            Result = false;
            RequestClose?.Invoke();
        }
    }

    /// <summary>
    /// The first dialog of adding a meter: how it is connected and where. A TCP meter goes on to
    /// <see cref="ModifyConnectionCommand"/>; the others become a device item through
    /// <see cref="CreateItemCommand"/>.
    /// </summary>
    public class InitialDialogViewModel : ReactiveObservableBase
    {
        private readonly DevicePanelViewModel _panel;
        private string _ipAddress;
        private int _connectionPort = KnownMeterEntry.DefaultTcpPort;
        private string _selectedConnectionType;
        private string _selectedViewName;
        private string _deviceName;

        public InitialDialogViewModel(DevicePanelViewModel panel)
        {
            _panel = panel ?? throw new ArgumentNullException(nameof(panel));

            ModifyConnectionCommand = new RelayCommand<ModifyConnectionDialogViewModel>(dialog =>
            {
                if (dialog == null)
                {
                    return;
                }

                dialog.Host = IpAddress;
                dialog.Port = ConnectionPort;
                dialog.Nickname = DeviceName;
                // A dialog that was not accepted before still holds this handler.
                dialog.Accepted -= OnConnectionAccepted;
                dialog.Accepted += OnConnectionAccepted;
            });

            CreateItemCommand = new RelayCommand<InitialDialogViewModel>(dialog =>
            {
                var source = dialog ?? this;
                _panel.AddDeviceItem(new DeviceItemViewModel
                {
                    Name = string.IsNullOrWhiteSpace(source.DeviceName) ? source.SelectedConnectionType : source.DeviceName,
                    ConnectionType = source.SelectedConnectionType,
                    PageName = source.SelectedViewName,
                });
            });

            CancelCommand = new RelayCommand<InitialDialogViewModel>(dialog => (dialog ?? this).Reset());
        }

        public string IpAddress
        {
            get => _ipAddress;
            set => RaiseAndSetIfChanged(ref _ipAddress, value);
        }

        public int ConnectionPort
        {
            get => _connectionPort;
            set => RaiseAndSetIfChanged(ref _connectionPort, value);
        }

        /// <summary>
        /// The kind of connection picked ("TCP", or a Bluetooth kind).
        /// </summary>
        public string SelectedConnectionType
        {
            get => _selectedConnectionType;
            set => RaiseAndSetIfChanged(ref _selectedConnectionType, value);
        }

        /// <summary>
        /// The page picked to show the new device.
        /// </summary>
        public string SelectedViewName
        {
            get => _selectedViewName;
            set => RaiseAndSetIfChanged(ref _selectedViewName, value);
        }

        public string DeviceName
        {
            get => _deviceName;
            set => RaiseAndSetIfChanged(ref _deviceName, value);
        }

        /// <summary>
        /// Fills a TCP connection dialog from this one; the panel connects when the user accepts it.
        /// </summary>
        public ICommand ModifyConnectionCommand { get; }

        public ICommand CreateItemCommand { get; }

        public ICommand CancelCommand { get; }

        /// <summary>
        /// Empties the dialog.
        /// </summary>
        public void Reset()
        {
            IpAddress = null;
            ConnectionPort = KnownMeterEntry.DefaultTcpPort;
            SelectedConnectionType = null;
            SelectedViewName = null;
            DeviceName = null;
        }

        private void OnConnectionAccepted(object sender, EventArgs e)
        {
            var dialog = (ModifyConnectionDialogViewModel)sender;
            dialog.Accepted -= OnConnectionAccepted;
            _panel.ConnectTcpMeter(dialog.Host, (ushort)dialog.Port, dialog.Secure ?? dialog.Port == KnownMeterEntry.DefaultSecureTcpPort, dialog.FixedSite, dialog.Nickname);
            Reset();
        }
    }
}
