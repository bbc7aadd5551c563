using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using BrireTo.SDK.BraviRa.Legacy;
using BrireTo.SDK.BraviRa.Utilities;
using BrireTo.SDK.LDDialogServiceStd;
using BrireTo.SDK.LDDialogServiceStd.Core;
using BrireTo.SDK.LDDialogServiceStd.ViewModels;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.ObviRa.Abstract;
using BrireTo.SDK.ObviRa.Connection;
using BrireTo.SDK.ObviRa.Protocols;
using BrireTo.SDK.VelveDor.Base;
using BrireTo.SDK.VelveDor.Interface;
using BrireTo.SDK.VelveDor.Update;
using BrireTo.SDK.VelveDor.Utilities;
using BrireTo.SDK.VelveDor.ViewModels.Dialogs;
using BrireTo.SDK.VelveDor.ViewModels.FileManagement;
using Newtonsoft.Json.Linq;
using AsyncLock = NeoSmart.AsyncLock.AsyncLock;

namespace BrireTo.SDK.VelveDor.ViewModels
{
    /// <summary>
    /// The panel's tree of projects and meters built from the stored projects and the known
    /// meters, its dialogs, and the connections the user adds on the phone.
    /// </summary>
    public partial class DevicePanelViewModel
    {
        /// <summary>
        /// The name of the collection of meters that are in no project.
        /// </summary>
        public const string NotInProjectName = "Not in project";

        private readonly ObservableCollection<ConnectionProtocol> _devicesList = new ObservableCollection<ConnectionProtocol>();
        private readonly ObservableCollection<MessagePayload> _broadcastPayloadCollection = new ObservableCollection<MessagePayload>();
        private readonly DeviceItemCollection _deviceItemsInternal = new DeviceItemCollection();
        private DeviceViewModelContext _viewModelContext;
        private IBluetoothService _bluetoothService;
        private InitialDialogViewModel _initialDialogVM;
        private TransportApi _transportApi;
        private string _lastDeviceSerialNumber;
        private bool _isProjectsTabActive = true;
        private bool _isLogsTabActive;

        /// <summary>
        /// Raised with each dialog the panel asks its view to show.
        /// </summary>
        public event EventHandler<DialogEventArgs> DialogRequested;

        /// <summary>
        /// Raised when projects or meters moved, were added or removed.
        /// </summary>
        public event EventHandler OrganizationChanged;

        #region What the phone's pages use

        /// <summary>
        /// The connections the user added (TCP, Bluetooth LE).
        /// </summary>
        public ObservableCollection<ConnectionProtocol> DevicesList => _devicesList;

        /// <summary>
        /// Where the connections' monitors post what they find; the panel handles each message.
        /// </summary>
        public ICollection<MessagePayload> BroadcastPayloadCollection => _broadcastPayloadCollection;

        public DeviceViewModelContext ViewModelContext => _viewModelContext ?? (_viewModelContext = new DeviceViewModelContext(_devicesList));

        /// <summary>
        /// Picks Bluetooth LE devices: the registered service, else one over the dialog service.
        /// </summary>
        public IBluetoothService BluetoothService
        {
            get => _bluetoothService ?? (_bluetoothService = IoC.Get<IBluetoothService>() ?? new BluetoothService(Sys.DialogService));
            set => _bluetoothService = value;
        }

        /// <summary>
        /// The dialog that adds a meter.
        /// </summary>
        public InitialDialogViewModel initialDialogVM => _initialDialogVM ?? (_initialDialogVM = new InitialDialogViewModel(this));

        /// <summary>
        /// The devices the user added through <see cref="initialDialogVM"/>.
        /// </summary>
        public DeviceItemCollection deviceItemsInternal => _deviceItemsInternal;

        public bool IsProjectsTabActive
        {
            get => _isProjectsTabActive;
            set => SetProperty(ref _isProjectsTabActive, value);
        }

        public bool IsLogsTabActive
        {
            get => _isLogsTabActive;
            set => SetProperty(ref _isLogsTabActive, value);
        }

        /// <summary>
        /// Whether only the connections that found their meter stay in <see cref="DevicesList"/>;
        /// turning it on drops the others at once.
        /// </summary>
        public bool UseOnlyActiveMetersMode
        {
            get => _onlyActiveMode;
            set
            {
                OnlyActiveMode = value;
                RaisePropertyChanged();
                if (value)
                {
                    ClearInactiveMetersMode();
                }
            }
        }

        /// <summary>
        /// The project selected in the panel, else the first project.
        /// </summary>
        public ProjectTabViewModel CurrentProject =>
            _selectedDevice as ProjectTabViewModel
            ?? (_selectedDevice?.GetRoot() as ProjectTabViewModel)
            ?? _tabHeaderList?.OfType<ProjectTabViewModel>().FirstOrDefault();

        /// <summary>
        /// Takes out of <see cref="DevicesList"/> the connections whose monitor has not found its
        /// meter.
        /// </summary>
        public void ClearInactiveMetersMode()
        {
            foreach (ConnectionProtocol device in _devicesList.Where(d => d.ConnectionMonitor is MonitorBase monitor ? !monitor.IsFound : d.ConnectionMonitor is BrireTo.SDK.BraviRa.Monitors.TcpMonitor tcp && !tcp.IsFound).ToList())
            {
                _devicesList.Remove(device);
            }
        }

        /// <summary>
        /// Asks the user for a new name of the connection.
        /// </summary>
        public async Task RenameTitleDialog(ConnectionProtocol device)
        {
            if (device == null)
            {
                return;
            }

            var dialog = new RenameDialogViewModel { Title = device.Name, NewName = device.Name };
            bool? result = await Sys.DialogService.ShowCustomModalDialog(dialog).ConfigureAwait(false);
            if (result == true && !string.IsNullOrWhiteSpace(dialog.NewName))
            {
                string name = dialog.NewName.Trim();
                await _dispatcherHelper.BeginInvokeOnMainThread(() => device.Name = name).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// The manager of the meter's files, made once for the meter, recording what it downloads
        /// in the panel's results database; null without a meter.
        /// </summary>
        public FileManagerViewModel FileManagerOf(MeterViewModelBase meter)
        {
            if (meter != null && meter.FileManager == null)
            {
                meter.FileManager = new FileManagerViewModel(_dataStoreProvider, meter) { FileManagerModel = _fileManagerModel };
            }
            return meter?.FileManager;
        }

        /// <summary>
        /// Adds a device the user set up.
        /// </summary>
        public void AddDeviceItem(DeviceItemViewModel item)
        {
            if (item != null)
            {
                _dispatcherHelper.BeginInvokeOnMainThread(() => _deviceItemsInternal.Add(item));
            }
        }

        /// <summary>
        /// Adds the meter at <paramref name="host"/> to the known meters and keeps them; the TCP
        /// monitors look for it there.
        /// </summary>
        public void ConnectTcpMeter(string host, ushort port, bool secure, bool fixedSite, string nickname)
        {
            if (string.IsNullOrWhiteSpace(host) || _deviceSource == null)
            {
                return;
            }

            host = host.Trim();
            _deviceSource.Add(new KnownMeterEntry
            {
                Id = _deviceSource.Select(e => e.Id).DefaultIfEmpty(0).Max() + 1,
                IpAddress = host,
                Port = port,
                TcpSecure = secure,
                TcpFixedSite = fixedSite,
                Nickname = string.IsNullOrWhiteSpace(nickname) ? null : nickname.Trim(),
                NeedsHostIpResolution = !System.Net.IPAddress.TryParse(host, out _)
            });
            _deviceSource.SerializeItems(force: true);
        }

        /// <summary>
        /// One row on the main page for each known meter that has none, not found until a monitor
        /// finds it.
        /// </summary>
        private void ShowKnownMeters()
        {
            List<KnownMeterEntry> entries = _deviceSource?.ToList() ?? new List<KnownMeterEntry>();
            _dispatcherHelper.BeginInvokeOnMainThread(() => entries.ForEach(entry => RowOf(entry)));
        }

        /// <summary>
        /// The row of <paramref name="entry"/>, added when there is none; on the main thread.
        /// </summary>
        private DeviceItemViewModel RowOf(KnownMeterEntry entry)
        {
            DeviceItemViewModel row = _deviceItemsInternal.FirstOrDefault(r => ReferenceEquals(r.Entry, entry));
            if (row == null)
            {
                row = new DeviceItemViewModel { Entry = entry, Name = entry.Label, ConnectionType = "TCP", Status = DeviceItemViewModel.NotFound };
                _deviceItemsInternal.Add(row);
            }
            return row;
        }

        /// <summary>
        /// Shows on the row of <paramref name="entry"/> that its meter was found (with the status
        /// it answered) or lost; a meter found for the first time gets its view model, made from
        /// its model.
        /// </summary>
        private async Task ShowMeterStateAsync(KnownMeterEntry entry, JObject status, bool found)
        {
            IMeterViewModel meter = null;
            if (found && !_deviceItemsInternal.ToList().Any(r => ReferenceEquals(r.Entry, entry) && r.Meter != null))
            {
                meter = await CreateMeterAsync(entry, status).ConfigureAwait(false);
            }
            await _dispatcherHelper.BeginInvokeOnMainThread(() =>
            {
                DeviceItemViewModel row = RowOf(entry);
                row.Name = entry.Label;
                row.Status = found ? DeviceItemViewModel.Found : DeviceItemViewModel.Lost;
                row.StateImage = found ? ImageConnectionState.Connected : ImageConnectionState.Disconnected;
                row.Meter = row.Meter ?? meter;
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Shows the Bluetooth LE meter a BLE monitor found or lost in a row of its own. A meter
        /// found for the first time gets its model, which the model factory makes over its
        /// connection, and its view model.
        /// </summary>
        private async Task ShowBleMeterStateAsync(BLEConnection connection, bool found)
        {
            KnownMeterEntry entry = connection.KnownEntry;
            IMeterViewModel meter = null;
            if (found && entry == null)
            {
                entry = connection.KnownEntry = new KnownMeterEntry
                {
                    Id = -1 - _viewModelDictionary.Keys.Count(id => id < 0),
                    SerialNumber = connection.SerialNumber,
                    Nickname = connection.Label,
                    MeterType = connection.MeterType
                };
                try
                {
                    IMeterModel model = await _modelFactory.GetMeterModelAsync(connection).ConfigureAwait(false);
                    meter = GetOrCreateMeterViewModel(entry);
                    ((MeterViewModelBase)meter).Model = model;
                }
                catch (Exception ex)
                {
                    _logProvider?.Log.Log(ex);
                }
            }
            if (entry == null)
            {
                return;
            }
            await _dispatcherHelper.BeginInvokeOnMainThread(() =>
            {
                DeviceItemViewModel row = _deviceItemsInternal.FirstOrDefault(r => ReferenceEquals(r.Entry, entry));
                if (row == null)
                {
                    row = new DeviceItemViewModel { Entry = entry, ConnectionType = "BLE" };
                    _deviceItemsInternal.Add(row);
                }
                row.Name = entry.Label;
                row.Status = found ? DeviceItemViewModel.Found : DeviceItemViewModel.Lost;
                row.StateImage = found ? ImageConnectionState.Connected : ImageConnectionState.Disconnected;
                row.Meter = row.Meter ?? meter;
                RefreshTabHeaderList();
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// The view model of the meter of <paramref name="entry"/> over its model, which the model
        /// factory makes from a connection to it, keyed by the model name the meter reports.
        /// </summary>
        private async Task<IMeterViewModel> CreateMeterAsync(KnownMeterEntry entry, JObject status)
        {
            try
            {
                var connection = await Task.Run(() => new TcpMeterConnection(entry) { ModelName = (string)status?[MeterStatusKeys.Model] }).ConfigureAwait(false);
                IMeterModel model = await _modelFactory.GetMeterModelAsync(connection).ConfigureAwait(false);
                IMeterViewModel meter = GetOrCreateMeterViewModel(entry, model);
                ((MeterViewModelBase)meter).Model = model;
                return meter;
            }
            catch (Exception ex)
            {
                _logProvider?.Log.Log(ex);
                return null;
            }
        }

        /// <summary>
        /// A connection taken off the list stops its monitor.
        /// </summary>
        private void DevicesList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (ConnectionProtocol removed in e.OldItems?.OfType<ConnectionProtocol>() ?? Enumerable.Empty<ConnectionProtocol>())
            {
                (removed.ConnectionMonitor as IDisposable)?.Dispose();
            }
        }

        #endregion

        #region Dialogs

        public Task TriggerDialogEvent(DialogEventArgs args)
        {
            if (args != null)
            {
                DialogRequested?.Invoke(this, args);
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Shows the message to the user; ends with the button the user closed it with.
        /// </summary>
        private async Task<LDMessageBoxResult> DialogAsync(MessageDialogViewModel dialog)
        {
            await TriggerDialogEvent(new DialogEventArgs(DialogEventArgs.DialogEvent.ShowMessageDialog, dialog)).ConfigureAwait(false);
            return await IoC.UserDialog.ShowMessageDialog(dialog).ConfigureAwait(false);
        }

        #endregion

        #region Firmware archives

        /// <summary>
        /// Gets update files out of firmware archives.
        /// </summary>
        public TransportApi TransportApi
        {
            get => _transportApi ?? (_transportApi = new TransportApi(IoC.Get<FileDialogService>()));
            set => _transportApi = value;
        }

        /// <summary>
        /// The serial number of the meter selected last.
        /// </summary>
        public string LastDeviceSerialNumber
        {
            get => _lastDeviceSerialNumber;
            set => SetProperty(ref _lastDeviceSerialNumber, value);
        }

        /// <summary>
        /// Asks the user which meter type a DFU image is for: the type picked (kept as
        /// <see cref="DfuMeterType"/>), null when the dialog was cancelled.
        /// </summary>
        public async Task<MeterType?> AskDfuMeterTypeAsync()
        {
            var dialog = new DfuMeterTypeDialogViewModel(this);
            if (await Sys.DialogService.ShowCustomModalDialog(dialog).ConfigureAwait(false) != true)
            {
                return null;
            }
            DfuMeterType = dialog.SelectedDfuMeterType;
            return dialog.SelectedDfuMeterType;
        }

        /// <summary>
        /// Keeps the files taken out of an archive and their names.
        /// </summary>
        private void UpdateArchivedFileList(ExtractedFiles files)
        {
            ZipArchiveExtractedFiles = files;
            ZipArchiveFileList = files == null
                ? new List<string>()
                : new[] { files.FullUpdateFile?.File?.FullName, files.PatchFile?.File?.FullName }.Where(n => n != null).ToList();
        }

        #endregion

        #region Tree of projects and meters

        /// <summary>
        /// The collection (project, "not in project") whose identifier is
        /// <paramref name="identifier"/>, at any depth; null when there is none.
        /// </summary>
        public ICollectionViewModel FindCollection(int identifier)
        {
            if (_tabHeaderList == null)
            {
                return null;
            }

            foreach (CollectionTabViewModel root in _tabHeaderList)
            {
                if (root.GetIdentifier() == identifier)
                {
                    return root;
                }

                ICollectionViewModel nested = FindNested(root, identifier);
                if (nested != null)
                {
                    return nested;
                }
            }
            return null;
        }

        private static ICollectionViewModel FindNested(ICollectionViewModel parent, int identifier)
        {
            foreach (ICollectionViewModel child in parent.MeterList.OfType<ICollectionViewModel>())
            {
                if (child.GetIdentifier() == identifier)
                {
                    return child;
                }

                ICollectionViewModel nested = FindNested(child, identifier);
                if (nested != null)
                {
                    return nested;
                }
            }
            return null;
        }

        /// <summary>
        /// Sets the panel up once its services are in place: the stored projects, the tree, the
        /// status settings and the handling of the monitors' messages. True when the panel is ready.
        /// </summary>
        private bool PerformFinalSetupSteps(ILogProvider logProvider)
        {
            SyncLock = new object();
            _lock = new AsyncLock();
            _changeList = new List<IMeterViewModel>();
            _updatingMeters = new List<UpdateMeter>();
            _excludeOnUpdateComplete = new List<int>();
            _copyOfHiddenMeterList = new ObservableCollection<KnownMeterEntry>();
            _viewModelDictionary = new ConcurrentDictionary<int, IMeterViewModel>();
            _tabHeaderList = new ObservableCollection<CollectionTabViewModel>();
            _flatTabHeaderList = new ObservableCollection<ITabViewModel>();
            IsWindowsOS = Visibility.Default.Platform == DevicePlatform.Windows;

            try
            {
                IEnumerable<ProjectEntry> stored = _dataStoreProvider?.DataStore?.Read<ProjectEntry>() ?? Enumerable.Empty<ProjectEntry>();
                _projectList = stored.Where(p => p.Role == EntryRole.Project).OrderBy(p => p.Index).ToList();
                StatusInterval = _options?.StatusInterval ?? 0;
                SetDoStatusUpdates(true);
                RefreshTabHeaderList();
            }
            catch (Exception ex)
            {
                logProvider?.Log.Log(ex);
                return false;
            }

            _broadcastPayloadCollection.CollectionChanged += BroadcastPayloadCollection_CollectionChanged;
            _devicesList.CollectionChanged += DevicesList_CollectionChanged;
            if (_deviceSource != null)
            {
                _deviceSource.CollectionChanged += (sender, e) =>
                {
                    ShowKnownMeters();
                    // After the change that is under way, such as a command's.
                    _dispatcherHelper.BeginInvokeOnMainThread(() => RefreshTabHeaderList());
                };
            }
            ShowKnownMeters();
            logProvider?.Log.WriteLine("Device panel: {0} projects, {1} meters", _projectList.Count, _viewModelDictionary.Count);
            return true;
        }

        /// <summary>
        /// Builds the tree again: "not in project" and the projects in their order, each meter
        /// known to the meter list under its parent (hidden meters are kept aside for the unhide
        /// dialog, inactive ones left out where the collection hides them), and the flat list of
        /// them all in that order. Meters already shown keep their view models.
        /// </summary>
        private void RefreshTabHeaderList()
        {
            var collections = new List<CollectionTabViewModel>
            {
                _tabHeaderList?.FirstOrDefault(c => !(c is ProjectTabViewModel) && c.GetIdentifier() == Constants.NotInProject)
                    ?? new CollectionTabViewModel(Constants.NotInProject, NotInProjectName)
            };
            foreach (ProjectEntry project in _projectList)
            {
                CollectionTabViewModel existing = _tabHeaderList?.OfType<ProjectTabViewModel>().FirstOrDefault(p => p.Id == project.Id);
                collections.Add(existing ?? new ProjectTabViewModel(project));
            }

            ISet<int> hidden = _projectSource?.Hidden ?? new HashSet<int>();
            List<KnownMeterEntry> entries = _deviceSource?.ToList() ?? new List<KnownMeterEntry>();
            // The Bluetooth meters found, which are not kept among the known meters.
            entries.AddRange(_deviceItemsInternal.Where(r => r.ConnectionType == "BLE" && r.Meter != null).Select(r => r.Entry));
            var hiddenEntries = new List<KnownMeterEntry>();
            foreach (CollectionTabViewModel collection in collections)
            {
                collection.MeterList.Clear();
            }

            foreach (KnownMeterEntry entry in entries)
            {
                if (hidden.Contains(entry.Id))
                {
                    hiddenEntries.Add(entry);
                    continue;
                }

                CollectionTabViewModel parent = collections.FirstOrDefault(c => c.GetIdentifier() == entry.Parent) ?? collections[0];
                IMeterViewModel meter = GetOrCreateMeterViewModel(entry);
                if (parent.HideInactive && IsInactive(meter))
                {
                    continue;
                }
                meter.Parent = parent;
                parent.MeterList.Add(meter);
            }

            // The tree in the order it is shown: each collection, then its meters.
            var flat = new List<ITabViewModel>();
            foreach (CollectionTabViewModel collection in collections)
            {
                flat.Add(collection);
                flat.AddRange(collection.MeterList);
            }

            _dispatcherHelper.CheckBeginInvokeOnUi(() =>
            {
                _tabHeaderList.Clear();
                collections.ForEach(_tabHeaderList.Add);
                _flatTabHeaderList.Clear();
                flat.ForEach(_flatTabHeaderList.Add);
                _copyOfHiddenMeterList.Clear();
                hiddenEntries.ForEach(_copyOfHiddenMeterList.Add);
            });
        }

        /// <summary>
        /// The view model shown for the meter of <paramref name="entry"/>, made when there is none,
        /// or when the meter's <paramref name="model"/> is of another kind than the one it has.
        /// </summary>
        private IMeterViewModel GetOrCreateMeterViewModel(KnownMeterEntry entry, IMeterModel model = null)
        {
            MeterViewModelBase Create(int id)
            {
                MeterViewModelBase meter = CreateMeterViewModel(entry.MeterType, model);
                meter.Id = id;
                meter.Name = entry.Label;
                meter.Connection = new MeterConnection(entry);
                meter.AutomaticDownload = entry.AutoDownload == DownloadEvent.Automatic;
                return meter;
            }

            return _viewModelDictionary.AddOrUpdate(entry.Id, Create,
                (id, existing) => model == null || existing.GetType() == CreateMeterViewModel(entry.MeterType, model).GetType() ? existing : Create(id));
        }

        /// <summary>
        /// The view model for a meter of <paramref name="meterType"/>, or of the kind its
        /// <paramref name="model"/> tells: x21 meters, the other Spartan families, the 831C, and the
        /// older meters.
        /// </summary>
        private static MeterViewModelBase CreateMeterViewModel(MeterType meterType, IMeterModel model = null)
        {
            if (meterType == MeterType.Mx21 || model?.IsSpartanX21 == true)
            {
                return new Mx21MeterViewModel();
            }
            if (meterType >= MeterType.M130 && meterType != MeterType.Spartan || model?.IsSpartan == true)
            {
                return new M730MeterViewModel();
            }
            if (model?.Is831C == true)
            {
                return new M831CMeterViewModel();
            }
            return new Spartan1ViewModel();
        }

        /// <summary>
        /// Adds the meter of <paramref name="entry"/> to <paramref name="collection"/> ("not in
        /// project" when none is given) and to the flat list; returns its view model.
        /// </summary>
        private async Task<IMeterViewModel> AddMeterToTabHeaderListTask(KnownMeterEntry entry, ICollectionViewModel collection)
        {
            IMeterViewModel meter = GetOrCreateMeterViewModel(entry);
            ICollectionViewModel parent = collection ?? FindCollection(Constants.NotInProject);
            meter.Parent = parent;
            await _dispatcherHelper.BeginInvokeOnMainThread(() =>
            {
                if (parent != null && !parent.MeterList.Contains(meter))
                {
                    parent.MeterList.Add(meter);
                }
            }).ConfigureAwait(false);
            InsertIntoTabHeaderList(meter);
            _projectSource?.Hidden.Remove(entry.Id);
            return meter;
        }

        /// <summary>
        /// Reads the known meters again and rebuilds the tree.
        /// </summary>
        private async Task RefreshMetersAsync()
        {
            using (await _lock.LockAsync())
            {
                await Task.Run(() => RefreshTabHeaderList()).ConfigureAwait(false);
            }
            await _dispatcherHelper.BeginInvokeOnMainThread(() => OnOrganizationChanged()).ConfigureAwait(false);
        }

        /// <summary>
        /// Whether the meter is not reached now: no monitor has found it, or it was lost.
        /// </summary>
        private bool IsInactive(IMeterViewModel meter) =>
            !_deviceItemsInternal.ToList().Any(r => r.Entry?.Id == meter.Id && r.Status == DeviceItemViewModel.Found);

        /// <summary>
        /// Writes the known meters (their project, order and download policy) back to where they
        /// are kept.
        /// </summary>
        private void KeepKnownMeters()
        {
            _deviceSource?.SerializeItems(true);
        }

        /// <summary>
        /// The known meters of <paramref name="ordered"/> take its order among themselves, which
        /// the tree is built in and which is kept.
        /// </summary>
        private void KeepMeterOrder(IEnumerable<ITabViewModel> ordered)
        {
            List<KnownMeterEntry> items = _deviceSource?.Items;
            if (items == null)
            {
                return;
            }
            List<int> ids = ordered.OfType<IMeterViewModel>().Select(m => m.Id).ToList();
            List<int> slots = Enumerable.Range(0, items.Count).Where(i => ids.Contains(items[i].Id)).ToList();
            List<KnownMeterEntry> sorted = slots.Select(i => items[i]).OrderBy(e => ids.IndexOf(e.Id)).ToList();
            for (int k = 0; k < slots.Count; k++)
            {
                items[slots[k]] = sorted[k];
            }
            KeepKnownMeters();
        }

        /// <summary>
        /// Writes the projects (names, order) to the data store.
        /// </summary>
        private void RefreshProjectFile()
        {
            BackupTabHeaderList();
            for (int i = 0; i < _projectList.Count; i++)
            {
                _projectList[i].Index = i;
            }
            _dataStoreProvider?.DataStore?.WriteProjects(_projectList);
        }

        /// <summary>
        /// Tells the view that the tree changed.
        /// </summary>
        private void OnOrganizationChanged()
        {
            RaisePropertyChanged(nameof(TabHeaderList));
            RaisePropertyChanged(nameof(FlatTabHeaderList));
            OrganizationChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The projects were changed here: what the remote side shows of them is stale.
        /// </summary>
        private void OnEsmProjectModified()
        {
            _remoteResourceCache?.Invalidate();
            OnOrganizationChanged();
        }

        /// <summary>
        /// A meter's password changed: the meters are read again.
        /// </summary>
        private void MeterCollection_PasswordChanged(object sender, EventArgs e)
        {
            _ = RefreshMetersAsync();
        }

        private void BroadcastPayloadCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action != NotifyCollectionChangedAction.Add || e.NewItems == null)
            {
                return;
            }

            foreach (MessagePayload payload in e.NewItems.OfType<MessagePayload>())
            {
                ProcessMessage(payload);
            }
        }

        #endregion
    }
}
