using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using BrireTo.SDK.BraviRa.Legacy;
using BrireTo.SDK.BraviRa.Models;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Utilities;
using GalaSoft.MvvmLight.Ioc;
using NeoSmart.AsyncLock;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.BraviRa.Utilities
{
    /// <summary>
    /// The manager's state and the device side: meters found by the monitors are matched to the
    /// known entries (or added), their detections recorded, and the changes raised as events.
    /// </summary>
    public partial class KnownMeterManager
    {
        private readonly AsyncLock _mutex = new AsyncLock();
        private readonly IDataStoreProvider _storeProvider;
        private readonly Dictionary<string, DateTime> _lastMeterTimes = new Dictionary<string, DateTime>(StringComparer.OrdinalIgnoreCase);
        private List<KnownMeterInfo> _infos;

        #region events of the device side
        /// <summary>
        /// Raised the first time on a day that a meter is detected.
        /// </summary>
        public event EventHandler<KnownMeterEntry> FirstDetectionToday;
        public event EventHandler<KnownMeterEntry> MacChanged;
        public event EventHandler<KnownMeterEntry> IpAddressChanged;
        #endregion

        [PreferredConstructor]
        public KnownMeterManager(IPersistenceManager persistenceManager, IDataStoreProvider dataStoreProvider, ILogProvider logProvider)
            : base(persistenceManager, dataStoreProvider, logProvider)
        {
            _storeProvider = dataStoreProvider;
        }

        /// <summary>
        /// Detection records of the meters, read from the data store the first time they are
        /// needed.
        /// </summary>
        public List<KnownMeterInfo> Infos
        {
            get
            {
                if (_infos == null)
                {
                    _infos = (_storeProvider?.DataStore?.Read<KnownMeterInfo>() ?? Enumerable.Empty<KnownMeterInfo>()).ToList();
                }
                return _infos;
            }
        }

        /// <summary>
        /// The meters of the download store, with their download policies.
        /// </summary>
        public IEnumerable<DownloadListItem> DownloadList =>
            (_storeProvider?.DownloadStore?.Items ?? new List<KnownMeterEntry>())
                .Select(e => e as DownloadListItem ?? new DownloadListItem(e))
                .ToList();

        #region raisers

        private void ItemChanged(object sender, KnownMeterEntry e)
        {
            Changed?.Invoke(sender, e);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, e, e));
        }

        /// <summary>
        /// A move changes the entry's place in the tree: reported as a change.
        /// </summary>
        private void ItemMoved(object sender, KnownMeterEntry e)
        {
            e.UpdateParent();
            ItemChanged(sender, e);
        }

        private void ItemForgotten(object sender, KnownMeterEntry e)
        {
            Forgotten?.Invoke(sender, e);
            OnCollectionReset();
        }

        private void ItemDiscovered(object sender, KnownMeterEntry e)
        {
            Discovered?.Invoke(sender, e);
        }

        private void ItemsDiscovered(object sender, IEnumerable<KnownMeterEntry> entries)
        {
            foreach (KnownMeterEntry entry in entries.ToList())
            {
                ItemDiscovered(sender, entry);
            }
        }

        private void ItemHidden(object sender, KnownMeterEntry e)
        {
            Hidden?.Invoke(sender, e);
        }

        private void ItemNicknameChanged(object sender, KnownMeterEntry e)
        {
            NicknameChanged?.Invoke(sender, e);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, e, e));
        }

        private void ItemResolved(object sender, KnownMeterEntry e)
        {
            Resolved?.Invoke(sender, e);
        }

        private void ItemAdded(object sender, KnownMeterEntry e)
        {
            Added?.Invoke(sender, e);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, e));
        }

        #endregion

        /// <summary>
        /// True when <paramref name="id"/> is <paramref name="targetId"/> or one of its parents,
        /// so moving <paramref name="id"/> under <paramref name="targetId"/> would make a loop.
        /// </summary>
        private bool HasParent(int targetId, int id)
        {
            var seen = new HashSet<int>();
            int current = targetId;
            while (current != 0 && seen.Add(current))
            {
                if (current == id)
                {
                    return true;
                }
                KnownMeterEntry entry = Items.FirstOrDefault(e => e.Id == current);
                if (entry == null)
                {
                    return false;
                }
                current = entry.ParentId;
            }
            return false;
        }

        #region meters found by the monitors

        /// <summary>
        /// The known entry of the meter that answered with <paramref name="status"/> (matched by
        /// serial number, and by type when the entry has one); null when it is not known. The
        /// detection is recorded: a first detection of the day, a new MAC address and a new
        /// address are raised as events.
        /// </summary>
        public Task<KnownMeterEntry> FindDevice(MeterType type, JObject status)
        {
            string serial = (string)status?[MeterStatusKeys.SerialNumber];
            if (string.IsNullOrWhiteSpace(serial))
            {
                return Task.FromResult<KnownMeterEntry>(null);
            }
            KnownMeterEntry entry;
            using (_mutex.Lock())
            {
                entry = Items.FirstOrDefault(e => string.Equals(e.SerialNumber?.Trim(), serial.Trim(), StringComparison.OrdinalIgnoreCase)
                                                  && (e.MeterType == MeterType.Unknown || type == MeterType.Unknown || e.MeterType == type));
            }
            if (entry != null)
            {
                RecordDetection(entry, status);
            }
            return Task.FromResult(entry);
        }

        /// <summary>
        /// Adds the meter that answered with <paramref name="status"/> to the known meters and
        /// returns its entry (with the id the data store knows it by, if any); null when the status
        /// names no serial number, or when the user hid that meter (unless
        /// <see cref="AddDeviceOptions.ForceMonitorAdd"/>).
        /// </summary>
        public KnownMeterEntry AddDevice(AddDeviceOptions options, MeterType type, JObject status)
        {
            string serial = ((string)status?[MeterStatusKeys.SerialNumber])?.Trim();
            if (string.IsNullOrEmpty(serial))
            {
                return null;
            }
            KnownMeterEntry stored = _storeProvider?.DataStore?.SearchMeterIndex(serial);
            if (options?.ForceMonitorAdd != true && stored != null && _storeProvider.DataStore.Hidden.Contains(stored.Id))
            {
                return null;
            }
            KnownMeterEntry entry;
            using (_mutex.Lock())
            {
                int id = stored?.Id ?? Items.Select(e => e.Id).DefaultIfEmpty(0).Max() + 1;
                entry = new KnownMeterEntry
                {
                    Id = id,
                    SerialNumber = serial,
                    MeterType = type,
                    Nickname = (string)status[MeterStatusKeys.Nickname],
                    IpAddress = (string)status[MeterStatusKeys.IpAddress],
                    MacAddress = (string)status[MeterStatusKeys.MacAddress],
                    LeftMacAddress = (string)status[MeterStatusKeys.LeftMacAddress],
                    HasUserField = status[MeterStatusKeys.HasUserField].AsBool(),
                    UserField = (string)status[MeterStatusKeys.UserField],
                    IsKnown = true
                };
                if (status[MeterStatusKeys.Port]?.Type == JTokenType.Integer)
                {
                    entry.Port = (ushort)(int)status[MeterStatusKeys.Port];
                }
                if (status[MeterStatusKeys.SlmId]?.Type == JTokenType.Integer)
                {
                    entry.SlmId = (int)status[MeterStatusKeys.SlmId];
                }
                entry.NeedsHostIpResolution = options?.IsNetwork == true && entry.IpAddress != null && !System.Net.IPAddress.TryParse(entry.IpAddress, out _);
                entry.UpdateParent();
                Items.Add(entry);
            }
            RecordDetection(entry, status);
            ItemAdded(this, entry);
            return entry;
        }

        /// <summary>
        /// A network connection to <paramref name="device"/>.
        /// </summary>
        public TcpMeterConnection CreateConnection(KnownMeterEntry device)
        {
            return new TcpMeterConnection(device);
        }

        /// <summary>
        /// Takes a locally attached meter into the known meters: the entry with the same device
        /// path (or serial number) is updated, otherwise the entry is added.
        /// </summary>
        public Task AddOrUpdateAsync(KnownMeterEntry entry)
        {
            if (entry == null)
            {
                throw new ArgumentNullException(nameof(entry));
            }
            KnownMeterEntry known;
            using (_mutex.Lock())
            {
                known = Items.FirstOrDefault(e => ReferenceEquals(e, entry)
                    || (entry.DeviceString != null && string.Equals(e.DeviceString, entry.DeviceString, StringComparison.OrdinalIgnoreCase))
                    || (!string.IsNullOrWhiteSpace(entry.SerialNumber) && string.Equals(e.SerialNumber, entry.SerialNumber, StringComparison.OrdinalIgnoreCase)));
                if (known == null)
                {
                    if (entry.Id == 0)
                    {
                        entry.Id = Items.Select(e => e.Id).DefaultIfEmpty(0).Max() + 1;
                    }
                    entry.UpdateParent();
                    Items.Add(entry);
                }
                else if (!ReferenceEquals(known, entry))
                {
                    known.DeviceString = entry.DeviceString;
                    known.ProductId = entry.ProductId;
                    known.ProtocolType = entry.ProtocolType;
                    known.IsKnown = entry.IsKnown;
                }
                KnownMeterEntry current = known ?? entry;
                if (current["src"] == null)
                {
                    current["src"] = GetUTCCorrectedNow();
                }
            }
            if (known == null)
            {
                ItemAdded(this, entry);
            }
            else
            {
                ItemChanged(this, known);
            }
            RecordDetection(known ?? entry, null);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Records that <paramref name="entry"/> was detected now; <paramref name="status"/>, when
        /// given, brings its current MAC and network address.
        /// </summary>
        private void RecordDetection(KnownMeterEntry entry, JObject status)
        {
            DateTime now = GetUTCCorrectedNow();
            bool firstToday;
            lock (Infos)
            {
                KnownMeterInfo info = Infos.FirstOrDefault(i => i.Id == entry.Id);
                if (info == null)
                {
                    info = new KnownMeterInfo { Id = entry.Id };
                    Infos.Add(info);
                }
                firstToday = info.LastDetected?.Date != now.Date;
                info.LastDetected = now;
            }
            bool macChanged = false;
            bool addressChanged = false;
            if (status != null)
            {
                string mac = (string)status[MeterStatusKeys.MacAddress];
                if (mac != null && !MacAddress.Parse(mac).Equals(entry.GetMac(MACType.Regular)))
                {
                    entry.MacAddress = mac;
                    macChanged = true;
                }
                string address = (string)status[MeterStatusKeys.IpAddress];
                if (address != null && !string.Equals(address, entry.IpAddress, StringComparison.OrdinalIgnoreCase)
                    && !string.Equals(address, entry.ResolvedAddress, StringComparison.OrdinalIgnoreCase))
                {
                    if (entry.NeedsHostIpResolution)
                    {
                        entry.ResolvedAddress = address;
                    }
                    else
                    {
                        entry.IpAddress = address;
                    }
                    addressChanged = true;
                }
            }
            if (firstToday)
            {
                FirstDetectionToday?.Invoke(this, entry);
            }
            if (macChanged)
            {
                MacChanged?.Invoke(this, entry);
            }
            if (addressChanged)
            {
                IpAddressChanged?.Invoke(this, entry);
            }
        }

        #endregion

        #region meter clocks

        /// <summary>
        /// The local time now, worked out from UTC and the local zone's offset.
        /// </summary>
        public DateTime GetUTCCorrectedNow()
        {
            DateTime utc = DateTime.UtcNow;
            return DateTime.SpecifyKind(utc + TimeZoneInfo.Local.GetUtcOffset(utc), DateTimeKind.Unspecified);
        }

        /// <summary>
        /// Records <paramref name="meterTime"/> as the time the meter of connection
        /// <paramref name="connectionLabel"/> was set to: it becomes the entry's reference time
        /// ("src"), and the drift since then starts at zero.
        /// </summary>
        public void EnterTimeIntoLastMeterTimes(string connectionLabel, DateTime meterTime)
        {
            if (connectionLabel == null)
            {
                return;
            }
            lock (_lastMeterTimes)
            {
                _lastMeterTimes[connectionLabel] = meterTime;
            }
            KnownMeterEntry entry = Items.FirstOrDefault(e => string.Equals(e.DeviceString, connectionLabel, StringComparison.OrdinalIgnoreCase)
                                                            || string.Equals(e.Label, connectionLabel, StringComparison.OrdinalIgnoreCase));
            if (entry != null)
            {
                entry["src"] = meterTime;
                entry.MeterTimeDeltaSinceLastSync = TimeSpan.Zero;
            }
        }

        #endregion
    }
}
