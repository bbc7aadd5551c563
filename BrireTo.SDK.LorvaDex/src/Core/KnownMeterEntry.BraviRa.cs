using System;
using System.Collections.Generic;
using BrireTo.SDK.LorvaDex.Messaging;
using Newtonsoft.Json;

namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Members the meter discovery (monitors, connection service, schedule) reads and writes.
    /// </summary>
    public partial class KnownMeterEntry
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// An entry for a meter a beacon of the connection server reported.
        /// </summary>
        public KnownMeterEntry(Meter meter) : this()
        {
            if (meter == null)
            {
                throw new ArgumentNullException(nameof(meter));
            }
            SerialNumber = meter.Info.GetFieldValue<string>(FieldTag.deviceSerialNumberString);
            AccountNumber = meter.Info.GetFieldValue<string>(FieldTag.thirdPartyIDString);
            Site.Midas.Name = AccountNumber ?? MidasSite.DefaultName;
            Site.Midas.Vault.MeterSerialNumber = meter.Info.GetFieldValue<string>(FieldTag.meterIdentifier);
            Site.Midas.Vault.SerialNumber = SerialNumber;
        }

        /// <summary>
        /// Values kept with the entry while the application runs (for example "src", the time the
        /// meter clock was last synchronised against); null for a name not set.
        /// </summary>
        [JsonIgnore]
        public object this[string name]
        {
            get => name != null && _values.TryGetValue(name, out object value) ? value : null;
            set
            {
                if (name == null)
                {
                    throw new ArgumentNullException(nameof(name));
                }
                if (value == null)
                {
                    _values.Remove(name);
                }
                else
                {
                    _values[name] = value;
                }
            }
        }

        /// <summary>
        /// Which list layout the entry came from.
        /// </summary>
        public ProjectVersion ProjectVersion { get; set; } = ProjectVersion.Contemporary;

        /// <summary>
        /// Where the meter is installed.
        /// </summary>
        public MeterSite Site { get; set; } = new MeterSite();

        #region MAC addresses

        /// <summary>
        /// The MAC address the meter reports as its own, as text.
        /// </summary>
        [JsonProperty("mac")]
        public string MacAddress { get; set; }

        /// <summary>
        /// The MAC address of the meter's left network port, as text; null when not reported.
        /// </summary>
        [JsonProperty("macLeft")]
        public string LeftMacAddress { get; set; }

        [JsonIgnore]
        public MacAddressSet Mac => new MacAddressSet(Core.MacAddress.Parse(MacAddress), Core.MacAddress.Parse(LeftMacAddress));

        public MacAddress GetMac(MACType type)
        {
            return Mac.GetMac(type);
        }

        #endregion

        #region meter clock

        /// <summary>
        /// Offset of the meter's local time from UTC, in minutes.
        /// </summary>
        public int MinutesOffsetFromUTC { get; set; }

        /// <summary>
        /// <see cref="MinutesOffsetFromUTC"/> as a time span.
        /// </summary>
        public TimeSpan ParseMinutesOffsetFromUTCAsTimeSpan()
        {
            return TimeSpan.FromMinutes(MinutesOffsetFromUTC);
        }

        /// <summary>
        /// How far the meter clock has moved from the reference time (<c>this["src"]</c>) since the
        /// last synchronisation.
        /// </summary>
        [JsonIgnore]
        public TimeSpan MeterTimeDeltaSinceLastSync { get; set; }

        #endregion
    }
}
