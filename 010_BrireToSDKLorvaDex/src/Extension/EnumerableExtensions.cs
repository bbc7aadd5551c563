namespace BrireTo.SDK.LorvaDex.Extension {
    /// <summary>
    /// Holds no members.
    /// </summary>
    public static class EnumerableExtensions {
    }
}
