namespace BrireTo.SDK.LorvaDex.Utilities
{
    /// <summary>
    /// Enable setting of an optional service.
    /// </summary>
    public enum ServiceToggle
    {
    }
}
