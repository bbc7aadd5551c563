using System;
using System.Net.Sockets;

using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    /// <summary>
    /// An object that contains all the information needed to communicate with a device - basically a replacement for MeterEntry
    /// </summary>
    public partial class MeterUniqueId : IEquatable<MeterUniqueId>
    {
        /// <summary>
        /// Meter identifier
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Name  of the meter
        /// </summary>
        public string MeterName { get; set; }

        /// <summary>
        /// Model Number for the meter
        /// </summary>
        public MeterType Model {  get; set; }

        /// <summary>
        /// Meter Serial Number
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// IP Address for the meter
        /// </summary>
        public string IpAddress { get; set; }

        /// <summary>
        /// IP Port Number
        /// </summary>
        public ushort Port { get; set; }

        /// <summary>
        /// Password for the meter
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// USB HID ID
        /// </summary>
        public int UsbId { get; set; }

        /// <summary>
        /// What connections are available
        /// </summary>
        [Flags]
        public enum AvailConnTypes { USB = 0x01, TCPIP = 0x02 }
        /// <summary>
        /// Flags enum, so a meter reachable both ways holds USB | TCPIP (0x03); zero means no
        /// connection type is known.
        /// </summary>
        public AvailConnTypes AvailConnections { get; set; }

        /// <summary>
        /// What connection are we actually on
        /// </summary>
        public enum ConnectionStates { TcpConnected = 0, UsbConnected, SerialConnected, AnalogConnected, TcpVisible, UsbVisible, Known, Unknown, TcpUpgrading, UsbUpgrading }
        /// <summary>
        /// Values are ordered from TcpConnected = 0 upward, so inserting a member renumbers every
        /// later one.
        /// </summary>
        public ConnectionStates ConnectionState { get; set; }

        /// <summary>
        /// Is the known device favored
        /// </summary>
        public bool Favored { get; set; }

        /// <summary>
        /// If Favored, the time and date the meter was last connected
        /// </summary>
        public string LastConnected { get; set; }

        /// <summary>
        /// If Favored, is the IP Address still verified
        /// </summary>
        public bool IpAddressVerified { get; set; }

        /// <summary>
        /// Construct an unidentified item
        /// </summary>
        public MeterUniqueId()
        {
            // An ID of -1 marks an item not yet identified; every constructor but the copy
            // constructor starts from it.
            ID = -1;
            MeterName = String.Empty;
            Model = 0;
            SerialNumber = String.Empty;
            IpAddress = String.Empty;
            // A default-constructed item still carries port 2390, so a TCP attempt has a port even
            // before one is assigned.
            Port = 2390;
            Password = String.Empty;
            UsbId = 0;
            // No connection type is set here, unlike the TCP-only constructor, which sets TCPIP.
            AvailConnections = 0;
            ConnectionState = MeterUniqueId.ConnectionStates.Unknown;
            Favored = false;
            LastConnected = String.Empty;
            IpAddressVerified = false;
        }

        /// <summary>
        /// Minimum needed to construct a MeterUniqueID (a TCP only meter)
        /// </summary>
        /// <param name="type">Type of meter</param>
        /// <param name="serNum">Serial Number</param>
        /// <param name="ipAddress">IP address of the meter</param>
        /// <param name="port">Ports</param>
        public MeterUniqueId(MeterType type, string serNum, string ipAddress, ushort port)
        {
            ID = -1;
            MeterName = String.Empty;
            try
            {
                // A type the factory rejects does not fail construction; it is stored as eNoMeter
                // instead.
                Model = MeterTypeFactory.NormalizeType(type);
            }
            catch (Exception)
            {
                Model = MeterType.eNoMeter;
            }
            SerialNumber = serNum;
            IpAddress = ipAddress;
            Port = port;
            Password = String.Empty;
            UsbId = 0;
            AvailConnections = MeterUniqueId.AvailConnTypes.TCPIP;
            ConnectionState = MeterUniqueId.ConnectionStates.Unknown;
            Favored = false;
            LastConnected = String.Empty;
            // The address given by the caller counts as verified, while the default constructor
            // leaves this false.
            IpAddressVerified = true;
        }

        /// <summary>
        /// Constructor that contains all the info could or will be used.
        /// </summary>
        /// <param name="meterName">Name of meter</param>
        /// <param name="type">Meter Type</param>
        /// <param name="serNum">Serial Numbe</param>
        /// <param name="ipAddress">IP Address</param>
        /// <param name="port">Port Number</param>
        /// <param name="password">Meter Password</param>
        /// <param name="availConns">Available connection types</param>
        /// <param name="connState">Current connection types</param>
        /// <param name="favored">Favored flag</param>
        public MeterUniqueId(string meterName, MeterType type, string serNum, string ipAddress, ushort port, string password,
            AvailConnTypes availConns, ConnectionStates connState, bool favored)
        {
            ID = -1;
            MeterName = meterName;
            try
            {
                Model = MeterTypeFactory.NormalizeType(type);
            }
            catch (Exception)
            {
                Model = MeterType.eNoMeter;
            }
            SerialNumber = serNum;
            IpAddress = ipAddress;
            Port = port;
            Password = password;
            UsbId = 0;
            AvailConnections = availConns;
            ConnectionState = connState;
            Favored = favored;
            LastConnected = String.Empty;
            // LastConnected always starts empty here, even when favored is true.
            IpAddressVerified = true;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="meter">MeterUniqueID to copy</param>
        public MeterUniqueId(MeterUniqueId meter)
        {
            // Copies field by field; the strings are shared references, which is harmless since
            // strings are immutable.
            ID = meter.ID;
            MeterName = meter.MeterName;
            Model = meter.Model;
            SerialNumber = meter.SerialNumber;
            IpAddress = meter.IpAddress;
            Port = meter.Port;
            Password = meter.Password;
            UsbId = meter.UsbId;
            AvailConnections = meter.AvailConnections;
            ConnectionState = meter.ConnectionState;
            Favored = meter.Favored;
            LastConnected = meter.LastConnected;
            IpAddressVerified = meter.IpAddressVerified;
        }

        /// <summary>
        /// The item that an encoded id (below zero, see ToInt) stands for.
        /// </summary>
        public MeterUniqueId(int encodedId) : this()
        {
            ID = encodedId;
            SerialNumber = encodedId < 0 ? (-(long)encodedId).ToString() : String.Empty;
        }

        /// <summary>
        /// The item of a meter known by its serial number alone.
        /// </summary>
        public MeterUniqueId(string serialNumber) : this()
        {
            SerialNumber = serialNumber ?? String.Empty;
            ID = Encode(SerialNumber);
        }

        /// <summary>
        /// The id that stands for this meter in lists of store ids: below zero, the negated number
        /// of the serial's digits; zero where the serial holds no number, so no valid id.
        /// </summary>
        public int ToInt()
        {
            return ID < 0 ? ID : Encode(SerialNumber);
        }

        private static int Encode(string serialNumber)
        {
            long number = 0;
            foreach (var c in serialNumber ?? String.Empty)
            {
                if (c < '0' || c > '9')
                    continue;
                number = number * 10 + (c - '0');
                if (number > int.MaxValue)
                    return 0;
            }
            return (int)-number;
        }

        public bool Equals(MeterUniqueId other)
        {
            return !(other is null) && ToInt() == other.ToInt();
        }

        public override bool Equals(object obj) => Equals(obj as MeterUniqueId);

        public override int GetHashCode() => ToInt();

        public static bool operator ==(MeterUniqueId left, MeterUniqueId right) => left is null ? right is null : left.Equals(right);

        public static bool operator !=(MeterUniqueId left, MeterUniqueId right) => !(left == right);
    }
}
