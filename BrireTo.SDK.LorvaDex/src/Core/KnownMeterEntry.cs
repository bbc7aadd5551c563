using System;
using System.Globalization;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Utilities;
using Newtonsoft.Json;

namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// One meter of the known-meter list: who it is, where it sits in the project tree, how to
    /// reach it and its download policy. The list is saved as JSON; the address, port and serial
    /// number are written as "ip", "port" and "sn", the fields the list reader checks. Values
    /// worked out at run time (monitoring, redundancy, derived labels) are not saved.
    /// </summary>
    public partial class KnownMeterEntry
    {
        /// <summary>
        /// Port of the meter's TCP server when nothing else is configured.
        /// </summary>
        public const ushort DefaultTcpPort = 18001;

        /// <summary>
        /// Port of the meter's secured (TLS) server when nothing else is configured.
        /// </summary>
        public const ushort DefaultSecureTcpPort = 18002;

        /// <summary>
        /// Host suffix of meters that are reached through a relay rather than directly.
        /// </summary>
        public const string RelayHostSuffix = ".RELAY.METERHUB.EXAMPLE";

        public KnownMeterEntry()
        {
        }

        #region identity

        /// <summary>
        /// Store id; zero for an entry that is not stored (for example a move target that only
        /// carries a project).
        /// </summary>
        public int Id { get; set; }

        [JsonProperty("sn")]
        public string SerialNumber { get; set; }

        public string Nickname { get; set; }

        public MeterType MeterType { get; set; }

        /// <summary>
        /// Same as <see cref="MeterType"/>.
        /// </summary>
        [JsonIgnore]
        public MeterType Type => MeterType;

        /// <summary>
        /// Option string of older lists, from which the meter type was derived.
        /// </summary>
        public string MeterOption { get; set; }

        /// <summary>
        /// Account the meter is registered to; null until a meter reports one.
        /// </summary>
        public string AccountNumber { get; set; }

        /// <summary>
        /// Id the meter's own server gives this meter.
        /// </summary>
        public int SlmId { get; set; }

        /// <summary>
        /// A new identifier built from the entry's type, serial number, address and port.
        /// </summary>
        [JsonIgnore]
        public MeterUniqueId UniqueId =>
            new MeterUniqueId(MeterType, SerialNumber, IpAddress, Port)
            {
                ID = Id,
                MeterName = Nickname ?? string.Empty
            };

        #endregion

        #region place in the project tree

        /// <summary>
        /// Project the meter belongs to.
        /// </summary>
        public int ProjectId { get; set; }

        /// <summary>
        /// Entry this meter is nested under inside its project; zero for the project root.
        /// </summary>
        public int ParentId { get; set; }

        /// <summary>
        /// Container the meter is shown under: its parent entry, or its project when it has no
        /// parent. Refreshed by <see cref="UpdateParent"/>.
        /// </summary>
        [JsonIgnore]
        public int Parent { get; set; }

        /// <summary>
        /// Points <see cref="Parent"/> at the parent entry, or at the project when the meter sits
        /// at the project root.
        /// </summary>
        public void UpdateParent()
        {
            Parent = ParentId != 0 ? ParentId : ProjectId;
        }

        #endregion

        #region connection

        /// <summary>
        /// Address the meter was last seen at.
        /// </summary>
        [JsonProperty("ip")]
        public string IpAddress { get; set; }

        /// <summary>
        /// Same value as <see cref="TcpPort"/>, saved as "port".
        /// </summary>
        [JsonProperty("port")]
        public ushort Port
        {
            get => TcpPort;
            set => TcpPort = value;
        }

        /// <summary>
        /// Port of the meter's TCP server.
        /// </summary>
        [JsonIgnore]
        public ushort TcpPort { get; set; } = DefaultTcpPort;

        /// <summary>
        /// Host name given for remote access; null when none is configured.
        /// </summary>
        public string TcpHostName { get; set; }

        /// <summary>
        /// Whether the TCP link is secured; null when not known.
        /// </summary>
        public bool? TcpSecure { get; set; }

        /// <summary>
        /// True when the host is a fixed address rather than one that is looked up.
        /// </summary>
        public bool TcpFixedSite { get; set; }

        /// <summary>
        /// Address the host name resolved to; for a relay host, the meter's own address.
        /// </summary>
        public string ResolvedAddress { get; set; }

        /// <summary>
        /// True when <see cref="IpAddress"/> is a host name that must be resolved first.
        /// </summary>
        public bool NeedsHostIpResolution { get; set; }

        /// <summary>
        /// True when the meter answers broadcast queries.
        /// </summary>
        public bool BroadcastSupported { get; set; }

        /// <summary>
        /// The link's security, as <see cref="TcpSecure"/> says.
        /// </summary>
        public Security Security => TcpSecure == true ? Security.Tls : Security.None;

        /// <summary>
        /// Device path of a meter attached locally (for example over USB).
        /// </summary>
        public string DeviceString { get; set; }

        /// <summary>
        /// USB product id of a locally attached meter.
        /// </summary>
        public string ProductId { get; set; }

        /// <summary>
        /// Protocol spoken by a locally attached meter ("LD" or "LDLEG").
        /// </summary>
        public string ProtocolType { get; set; }

        /// <summary>
        /// The network address, or the device path for a meter that has no address.
        /// </summary>
        [JsonIgnore]
        public string IpAddressOrComPortName => string.IsNullOrEmpty(IpAddress) ? DeviceString : IpAddress;

        /// <summary>
        /// "address:port", the key the list reader matches against the saved rows.
        /// </summary>
        [JsonIgnore]
        public string Key => $"{IpAddress}:{Port.ToString(CultureInfo.InvariantCulture)}";

        /// <summary>
        /// The text a pick list shows for this entry.
        /// </summary>
        [JsonIgnore]
        public string Value { get; set; }

        #endregion

        #region state

        /// <summary>
        /// True once the meter has been seen, so its first attach is not treated as new again.
        /// </summary>
        public bool IsKnown { get; set; }

        /// <summary>
        /// True while the entry may duplicate another meter and the user has not decided.
        /// </summary>
        public bool IsUnresolved { get; set; }

        /// <summary>
        /// True when the meter reports a user field.
        /// </summary>
        public bool HasUserField { get; set; }

        /// <summary>
        /// The meter's user field; null until it has been read.
        /// </summary>
        public string UserField { get; set; }

        /// <summary>
        /// Set by the list's redundancy check when another row describes the same meter.
        /// </summary>
        [JsonIgnore]
        public bool IsRedundant { get; set; }

        /// <summary>
        /// True when the meter's server certificate was found expired.
        /// </summary>
        [JsonIgnore]
        public bool HasCertificateExpiration { get; set; }

        /// <summary>
        /// Index of the meter's monitored endpoint; -1 when it has none.
        /// </summary>
        [JsonIgnore]
        public int MonitorIndex { get; set; } = -1;

        /// <summary>
        /// Last ping time in milliseconds; -1 when the meter did not answer.
        /// </summary>
        [JsonIgnore]
        public int ResponseTime { get; set; } = -1;

        #endregion

        #region download policy

        public DownloadEvent AutoDownload { get; set; } = DownloadEvent.Default;

        /// <summary>
        /// Whether files are deleted from the meter after they were downloaded.
        /// </summary>
        public bool AutoDelete { get; set; }

        #endregion

        #region labels

        /// <summary>
        /// Name of the meter type as labels show it; the Status type is shown as Legacy.
        /// </summary>
        private string TypeName
        {
            get
            {
                var name = Enum.GetName(typeof(MeterType), MeterType) ?? MeterType.ToString();
                return name == "Status" ? "Legacy" : name;
            }
        }

        /// <summary>
        /// "serial: type", the label the list reader expects for the entry.
        /// </summary>
        [JsonIgnore]
        public string MeterLabel => $"{SerialNumber}: {TypeName}";

        /// <summary>
        /// Name shown to the user: the nickname, else the serial number; empty for a blank entry.
        /// </summary>
        [JsonIgnore]
        public string Label => !string.IsNullOrEmpty(Nickname) ? Nickname : SerialNumber ?? string.Empty;

        /// <summary>
        /// Text that names the meter in lists: "nickname (serial: type)", or the meter label when
        /// there is no nickname.
        /// </summary>
        public string AsDisplayPath()
        {
            return string.IsNullOrEmpty(Nickname) ? MeterLabel : $"{Nickname} ({MeterLabel})";
        }

        /// <summary>
        /// One CSV line (address, port, serial number, type) that identifies the meter. With
        /// <paramref name="noRelaysResident"/>, a meter reached through a relay is written with its
        /// resolved address, so the line names the meter rather than the relay.
        /// </summary>
        public string ToCsvLine(bool noRelaysResident = false)
        {
            var address = IpAddress ?? string.Empty;
            if (noRelaysResident
                && address.IndexOf(RelayHostSuffix, StringComparison.OrdinalIgnoreCase) >= 0
                && !string.IsNullOrEmpty(ResolvedAddress))
            {
                address = ResolvedAddress;
            }

            return string.Join(",",
                Escape(address),
                Port.ToString(CultureInfo.InvariantCulture),
                Escape(SerialNumber),
                Escape(TypeName));
        }

        private static string Escape(string field)
        {
            if (string.IsNullOrEmpty(field))
            {
                return string.Empty;
            }

            return field.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0
                ? "\"" + field.Replace("\"", "\"\"") + "\""
                : field;
        }

        #endregion
    }
}
