namespace BrireTo.SDK.LorvaDex.Extensions {
    /// <summary>
    /// Holds no members.
    /// </summary>
    public static class EnumerableExtensions {
    }
}
