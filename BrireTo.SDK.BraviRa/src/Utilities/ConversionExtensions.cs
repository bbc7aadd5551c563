using System;

namespace BrireTo.SDK.BraviRa.Utilities
{
    /// <summary>
    /// Conversions for values written to meters.
    /// </summary>
    public static class ConversionExtensions
    {
        /// <summary>
        /// The value's eight bytes, least significant first (the meter's order), in base64.
        /// </summary>
        public static string ToBase64(this long value)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            if (!BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// How many whole <paramref name="divisor"/>s fit in <paramref name="value"/>, and what is
        /// left in whole minutes; both carry the sign of <paramref name="value"/>. For example
        /// 5:30 divided by one hour gives (5, 30).
        /// </summary>
        public static (long Quotient, long RemainderMinutes) DivideAndGetRemainder(this TimeSpan value, TimeSpan divisor)
        {
            if (divisor.Ticks == 0)
            {
                throw new DivideByZeroException();
            }
            long quotient = value.Ticks / divisor.Ticks;
            long remainder = value.Ticks % divisor.Ticks;
            return (quotient, remainder / TimeSpan.TicksPerMinute);
        }
    }
}
