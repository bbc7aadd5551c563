namespace BrireTo.SDK.LorvaDex.Utilities
{
    using System.Text;

    /// <summary>
    /// Small conversions shared by the stores.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// UTF-8 bytes as text; a leading byte-order mark is dropped.
        /// </summary>
        public static string ByteArrayUTF8ToString(byte[] bytes)
        {
            return bytes == null ? null : new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF');
        }
    }
}
