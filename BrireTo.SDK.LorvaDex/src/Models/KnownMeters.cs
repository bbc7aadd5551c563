using System;
using System.Linq;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Messaging;

namespace BrireTo.SDK.LorvaDex.Models
{
    /// <summary>
    /// The meters the connection server's beacons have reported in this run, shared by the
    /// application.
    /// </summary>
    public class KnownMeters : KnownMeterCollection
    {
        private readonly object _sync = new object();

        public static KnownMeters Instance { get; } = new KnownMeters();

        /// <summary>
        /// The entry for <paramref name="meter"/>: the one with its account number (third-party
        /// id), else the one recording its identifier, else the one with its serial number; null
        /// when none matches.
        /// </summary>
        public KnownMeterEntry Lookup(Meter meter)
        {
            if (meter == null)
            {
                return null;
            }
            string account = meter.Info.GetFieldValue<string>(FieldTag.thirdPartyIDString);
            string identifier = meter.Info.GetFieldValue<string>(FieldTag.meterIdentifier);
            string serial = meter.Info.GetFieldValue<string>(FieldTag.deviceSerialNumberString);
            lock (_sync)
            {
                return this.FirstOrDefault(e => account != null && string.Equals(e.AccountNumber, account, StringComparison.Ordinal))
                    ?? this.FirstOrDefault(e => identifier != null && string.Equals(e.Site?.Midas?.Vault?.MeterSerialNumber, identifier, StringComparison.Ordinal))
                    ?? this.FirstOrDefault(e => serial != null && string.Equals(e.SerialNumber, serial, StringComparison.OrdinalIgnoreCase));
            }
        }

        protected override void InsertItem(int index, KnownMeterEntry item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }
            lock (_sync)
            {
                base.InsertItem(index, item);
            }
        }

        protected override void RemoveItem(int index)
        {
            lock (_sync)
            {
                base.RemoveItem(index);
            }
        }

        protected override void ClearItems()
        {
            lock (_sync)
            {
                base.ClearItems();
            }
        }
    }
}
