using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.BraviRa.Utilities
{
    /// <summary>
    /// Checks of addresses, ports and serial numbers entered for meters.
    /// </summary>
    public class Validator
    {
        private readonly ILogFile _log;

        public Validator(ILogProvider logProvider)
        {
            _log = logProvider?.GetLogFile(typeof(Validator));
        }

        /// <summary>
        /// Splits "address[:port][/path]" into the address and the path. False when the text does
        /// not start with an IP address; the path is null when there is none.
        /// </summary>
        public static bool TryParseIPAddress(string text, out IPAddress address, out string path)
        {
            address = null;
            path = null;
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }
            string trimmed = text.Trim();
            int slash = trimmed.IndexOf('/');
            string host = slash < 0 ? trimmed : trimmed.Substring(0, slash);
            path = slash < 0 ? null : trimmed.Substring(slash);
            if (IPAddress.TryParse(host, out address))
            {
                return true;
            }
            // "a.b.c.d:port" does not parse as an address; the port is dropped.
            int colon = host.LastIndexOf(':');
            if (colon > 0 && host.IndexOf(':') == colon && IPAddress.TryParse(host.Substring(0, colon), out address))
            {
                return true;
            }
            address = null;
            return false;
        }

        /// <summary>
        /// True for a dotted IPv4 address and a port from 1 to 65535.
        /// </summary>
        public static bool ValidateIPv4_WithPort(string ip, string port, out IPAddress address, out ushort portNumber)
        {
            address = null;
            portNumber = 0;
            if (string.IsNullOrWhiteSpace(ip) || ip.Trim().Split('.').Length != 4
                || !IPAddress.TryParse(ip.Trim(), out address) || address.AddressFamily != AddressFamily.InterNetwork)
            {
                address = null;
                return false;
            }
            return ushort.TryParse(port?.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out portNumber) && portNumber > 0;
        }

        /// <summary>
        /// A serial number ends in two hex digits that are the CRC-8 (polynomial 0x07) of the rest.
        /// True when they match; <paramref name="body"/> is the part before them,
        /// <paramref name="expected"/> the CRC written and <paramref name="actual"/> the one computed.
        /// </summary>
        public bool ValidateSerialNumber_CRC(string serialNumber, out string body, out byte expected, out byte actual)
        {
            body = null;
            expected = 0;
            actual = 0;
            string serial = serialNumber?.Trim();
            if (string.IsNullOrEmpty(serial) || serial.Length < 3
                || !byte.TryParse(serial.Substring(serial.Length - 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out expected))
            {
                _log?.Debug($"Serial number '{serialNumber}' has no CRC");
                return false;
            }
            body = serial.Substring(0, serial.Length - 2);
            actual = Crc8(body.Select(c => (byte)c));
            if (actual != expected)
            {
                _log?.Debug($"Serial number '{serialNumber}' fails its CRC");
            }
            return actual == expected;
        }

        private static byte Crc8(System.Collections.Generic.IEnumerable<byte> data)
        {
            byte crc = 0;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                {
                    crc = (crc & 0x80) != 0 ? (byte)((crc << 1) ^ 0x07) : (byte)(crc << 1);
                }
            }
            return crc;
        }
    }
}
