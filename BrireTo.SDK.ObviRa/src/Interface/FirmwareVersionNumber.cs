/*
 * Parses a version string once into integer parts held in _parts, which is null when the text does
 * not parse. Comparison, equality, hashing and every operator go through those parts, while Text
 * is kept only for display. Strings convert implicitly, so a version can be compared directly with
 * a literal.
 */
using System;
using System.Linq;

namespace BrireTo.SDK.ObviRa.Interface
{
    /// <summary>
    /// A dotted firmware version ("0.5.00"), compared part by part as numbers, so "0.10" is later
    /// than "0.9". An unknown version (null or text that is not a version) is earlier than every
    /// known one.
    /// </summary>
    public readonly struct FirmwareVersionNumber : IComparable<FirmwareVersionNumber>, IEquatable<FirmwareVersionNumber>
    {
        /// <summary>
        /// Null marks an unknown version; a default instance also has null parts, so it counts as
        /// unknown.
        /// </summary>
        private readonly int[] _parts;

        public FirmwareVersionNumber(string text)
        {
            Text = text;
            _parts = Parse(text);
        }

        public string Text { get; }

        public bool IsKnown => _parts != null;

        private static int[] Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return null;

            // "v1.2" gives [1, 2]; an empty piece, as in "1..2", has no digits and makes the whole
            // version unknown.
            var pieces = text.Trim().TrimStart('v', 'V').Split('.');
            var parts = new int[pieces.Length];
            for (var i = 0; i < pieces.Length; i++)
            {
                // A piece may end in letters ("5b"); its leading digits count.
                var digits = new string(pieces[i].TakeWhile(char.IsDigit).ToArray());
                // A piece too large for an int also fails TryParse and makes the version unknown.
                if (digits.Length == 0 || !int.TryParse(digits, out parts[i]))
                    return null;
            }
            return parts;
        }

        public int CompareTo(FirmwareVersionNumber other)
        {
            // Two unknown versions compare equal, whatever their text; unknown against known gives
            // -1.
            if (_parts == null || other._parts == null)
                return (_parts != null).CompareTo(other._parts != null);

            var length = Math.Max(_parts.Length, other._parts.Length);
            for (var i = 0; i < length; i++)
            {
                // Missing parts count as zero: "1.2" equals "1.2.0".
                var a = i < _parts.Length ? _parts[i] : 0;
                var b = i < other._parts.Length ? other._parts[i] : 0;
                // For "0.10" against "0.9", the first parts match and 10 against 9 returns 1.
                if (a != b)
                    return a.CompareTo(b);
            }
            return 0;
        }

        /// <summary>
        /// Versions with different text can be equal: "1.02", "1.2" and "1.2.0" all match.
        /// </summary>
        public bool Equals(FirmwareVersionNumber other) => CompareTo(other) == 0;

        public override bool Equals(object obj) => obj is FirmwareVersionNumber other && Equals(other);

        public override int GetHashCode()
        {
            if (_parts == null)
                return 0;

            // Trailing zero parts are left out, as they are in the comparison.
            var hash = 17;
            var last = _parts.Length - 1;
            // "1.2.0" and "1.2" both stop at index 1 and hash alike, keeping the hash consistent
            // with Equals.
            while (last >= 0 && _parts[last] == 0)
                last--;
            for (var i = 0; i <= last; i++)
                hash = hash * 31 + _parts[i];
            return hash;
        }

        public override string ToString() => Text ?? string.Empty;

        public static implicit operator FirmwareVersionNumber(string text) => new FirmwareVersionNumber(text);

        public static bool operator <(FirmwareVersionNumber a, FirmwareVersionNumber b) => a.CompareTo(b) < 0;

        public static bool operator >(FirmwareVersionNumber a, FirmwareVersionNumber b) => a.CompareTo(b) > 0;

        public static bool operator <=(FirmwareVersionNumber a, FirmwareVersionNumber b) => a.CompareTo(b) <= 0;

        public static bool operator >=(FirmwareVersionNumber a, FirmwareVersionNumber b) => a.CompareTo(b) >= 0;

        public static bool operator ==(FirmwareVersionNumber a, FirmwareVersionNumber b) => a.Equals(b);

        public static bool operator !=(FirmwareVersionNumber a, FirmwareVersionNumber b) => !a.Equals(b);
    }
}
