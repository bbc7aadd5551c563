using System;
using System.Runtime.InteropServices;

namespace BrireTo.SDK.TelvoTec
{
    public static class NumericExtensions
    {
        /// <summary>
        /// The value's bytes (in the machine's byte order) read as values of T; for byte, its 8
        /// bytes.
        /// </summary>
        public static T[] ConvertTo<T>(this ulong value) where T : unmanaged
        {
            return MemoryMarshal.Cast<ulong, T>(new[] { value }).ToArray();
        }

        /// <summary>
        /// The value as an int; throws OverflowException when it does not fit.
        /// </summary>
        public static int ToInt32(this ulong value)
        {
            return checked((int)value);
        }

        /// <summary>
        /// The enum value's number as an unsigned 64-bit value.
        /// </summary>
        public static ulong ToUInt64(this Enum value)
        {
            return Convert.ToUInt64(value);
        }
    }
}
