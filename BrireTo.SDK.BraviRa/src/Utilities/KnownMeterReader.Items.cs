using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.BraviRa.Utilities
{
    /// <summary>
    /// The reader as a collection: change notifications (which can be held back), lookups, and the
    /// handlers that keep the items in step with the options and the data store.
    /// </summary>
    public partial class KnownMeterReader : IEnumerable<KnownMeterEntry>, INotifyCollectionChanged
    {
        private int _suspendCount;
        private bool _changedWhileSuspended;

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public IEnumerator<KnownMeterEntry> GetEnumerator()
        {
            return (_items ?? new List<KnownMeterEntry>()).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// Holds back change notifications until the returned object is disposed; one Reset is
        /// then raised if anything changed meanwhile.
        /// </summary>
        public IDisposable dev_suspend_notifications()
        {
            Interlocked.Increment(ref _suspendCount);
            return new Resumer(this);
        }

        /// <summary>
        /// The entry whose MAC address (either kind) is <paramref name="macAddress"/> (in any
        /// usual notation); null when none has it.
        /// </summary>
        public Task<KnownMeterEntry> FindByMacAddressAsync(string macAddress)
        {
            MacAddress wanted = MacAddress.Parse(macAddress);
            if (wanted.IsNone)
            {
                return Task.FromResult<KnownMeterEntry>(null);
            }
            return Task.FromResult(this.FirstOrDefault(e => wanted.Equals(e.GetMac(MACType.Regular)) || wanted.Equals(e.GetMac(MACType.Left))));
        }

        /// <summary>
        /// The records of type <typeparamref name="T"/> in the data store whose property or field
        /// <paramref name="name"/> (any case) has the text <paramref name="value"/> (any case).
        /// </summary>
        public Task<IEnumerable<T>> QueryAsync<T>(string name, string value) where T : class
        {
            IEnumerable<T> records = DataStoreProvider?.DataStore?.Read<T>() ?? Enumerable.Empty<T>();
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;
            PropertyInfo property = typeof(T).GetProperty(name, flags);
            FieldInfo field = property == null ? typeof(T).GetField(name, flags) : null;
            if (property == null && field == null)
            {
                return Task.FromResult(Enumerable.Empty<T>());
            }
            IEnumerable<T> matches = records.Where(r =>
                string.Equals(Convert.ToString(property != null ? property.GetValue(r) : field.GetValue(r)), value, StringComparison.OrdinalIgnoreCase)).ToList();
            return Task.FromResult(matches);
        }

        /// <summary>
        /// Raises CollectionChanged, or remembers the change while notifications are held back.
        /// </summary>
        protected void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (Volatile.Read(ref _suspendCount) > 0)
            {
                _changedWhileSuspended = true;
                return;
            }
            CollectionChanged?.Invoke(this, e);
        }

        protected void OnCollectionReset()
        {
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Run for each entry the meter list parse gives: the serial number is cut to its first
        /// word (the pattern stops at spaces, brackets and slashes), and an entry whose address is
        /// not an IP address is marked for host-name resolution.
        /// </summary>
        private KnownMeterEntry ItemsProcess(KnownMeterEntry entry, JObject row)
        {
            if (_serialNumberPattern != null && !string.IsNullOrWhiteSpace(entry.SerialNumber))
            {
                var match = _serialNumberPattern.Match(entry.SerialNumber.Trim());
                if (match.Success && match.Length > 0)
                {
                    entry.SerialNumber = match.Value;
                }
            }
            if (!string.IsNullOrWhiteSpace(entry.IpAddress))
            {
                entry.NeedsHostIpResolution = !IPAddress.TryParse(entry.IpAddress.Trim(), out _);
            }
            return entry;
        }

        /// <summary>
        /// After the meter entries option changes (and the items were read again), observers of
        /// the collection are told to read it again.
        /// </summary>
        private void Settings_PropertyChanged(object sender, OptionChangeType e)
        {
            if (e == OptionChangeType.MeterEntries)
            {
                OnCollectionReset();
            }
        }

        /// <summary>
        /// The data store's entries changed outside: observers read the collection again.
        /// </summary>
        private void DataSource_DataChange(object sender, EventArgs e)
        {
            OnCollectionReset();
        }

        private sealed class Resumer : IDisposable
        {
            private KnownMeterReader _owner;

            public Resumer(KnownMeterReader owner)
            {
                _owner = owner;
            }

            public void Dispose()
            {
                KnownMeterReader owner = Interlocked.Exchange(ref _owner, null);
                if (owner == null)
                {
                    return;
                }
                if (Interlocked.Decrement(ref owner._suspendCount) == 0 && owner._changedWhileSuspended)
                {
                    owner._changedWhileSuspended = false;
                    owner.OnCollectionReset();
                }
            }
        }
    }
}
