using System;

namespace BrireTo.SDK.TelvoTec
{
    public static class ByteArrayExtensions
    {
        /// <summary>
        /// Reverses the bytes in place (to change their byte order) and returns the same array.
        /// </summary>
        public static byte[] ReverseArray(this byte[] bytes)
        {
            if (bytes == null)
            {
                throw new ArgumentNullException(nameof(bytes));
            }

            Array.Reverse(bytes);
            return bytes;
        }
    }
}
