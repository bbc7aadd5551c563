namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Levels of file debug output.
    /// </summary>
    public static class Functions
    {
        public const int DEBUG_DISABLED = 0;
    }
}
