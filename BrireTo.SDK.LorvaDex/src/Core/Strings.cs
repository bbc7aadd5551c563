namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Texts of the library's messages. Display texts; the text of each key is the key's name.
    /// </summary>
    public static class Strings
    {
        public static string LDExceptionDefaultText => nameof(LDExceptionDefaultText);
    }
}
