using System;
using System.Globalization;
using System.Linq;

namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// A 48-bit hardware address. An address that is not known has all bytes zero.
    /// </summary>
    public sealed class MacAddress : IEquatable<MacAddress>
    {
        private const int Length = 6;

        private readonly byte[] _bytes;

        public static readonly MacAddress None = new MacAddress(new byte[Length]);

        public MacAddress(byte[] bytes)
        {
            if (bytes == null || bytes.Length != Length)
            {
                throw new ArgumentException("A MAC address has six bytes.", nameof(bytes));
            }
            _bytes = (byte[])bytes.Clone();
        }

        /// <summary>
        /// Reads "AA:BB:CC:DD:EE:FF", "AA-BB-CC-DD-EE-FF" or "AABBCCDDEEFF"; anything else gives
        /// <see cref="None"/>.
        /// </summary>
        public static MacAddress Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return None;
            }
            string hex = new string(text.Where(c => c != ':' && c != '-' && c != '.' && !char.IsWhiteSpace(c)).ToArray());
            if (hex.Length != Length * 2)
            {
                return None;
            }
            byte[] bytes = new byte[Length];
            for (int i = 0; i < Length; i++)
            {
                if (!byte.TryParse(hex.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out bytes[i]))
                {
                    return None;
                }
            }
            return new MacAddress(bytes);
        }

        /// <summary>
        /// The address as a number, first byte most significant.
        /// </summary>
        public ulong AsBigEndian => _bytes.Aggregate(0UL, (value, b) => (value << 8) | b);

        /// <summary>
        /// The address as a number, first byte least significant.
        /// </summary>
        public ulong AsLittleEndian => _bytes.Reverse().Aggregate(0UL, (value, b) => (value << 8) | b);

        public bool IsNone => _bytes.All(b => b == 0);

        public byte[] GetBytes() => (byte[])_bytes.Clone();

        public bool Equals(MacAddress other) => other is not null && _bytes.SequenceEqual(other._bytes);

        public override bool Equals(object obj) => Equals(obj as MacAddress);

        public override int GetHashCode() => AsBigEndian.GetHashCode();

        public override string ToString() => string.Join(":", _bytes.Select(b => b.ToString("X2", CultureInfo.InvariantCulture)));
    }
}
