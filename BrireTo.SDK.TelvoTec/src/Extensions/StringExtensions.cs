using System.Globalization;

namespace BrireTo.SDK.TelvoTec
{
    public static class StringExtensions
    {
        /// <summary>
        /// string.Format of the format with the arguments, in the invariant culture.
        /// </summary>
        public static string FormatString(this string format, params object[] args)
        {
            return string.Format(CultureInfo.InvariantCulture, format, args);
        }
    }
}
