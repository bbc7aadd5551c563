namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Texts for shared meter messages. Display texts; the text of each key is the key's name.
    /// </summary>
    public static class ShareMessages
    {
        public static string ddc => nameof(ddc);
    }
}
