namespace BrireTo.SDK.TelvoTec.Utilities
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Contains CRC-32 and CRC-16 algorithms written in C#.
    /// </summary>
    public static class Crc
    {
        /// <summary>
        /// Lookup tables for CRC-16 and CRC-32; the static constructor leaves them unset, so they
        /// stay null.
        /// </summary>
        private static ushort[] s_crc16Table;
        private static uint[] s_crc32Table;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static Crc()
        {
        }
    }
}
