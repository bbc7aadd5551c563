namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Mode the application runs in; in Development the options store may be a clone.
    /// </summary>
    public enum AppModeType
    {
        Release,
        Development
    }
}
