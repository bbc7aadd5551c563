namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// A meter of the application's own collection, with the work it may be busy with.
    /// </summary>
    public interface ILegacyCompliant
    {
        bool IsUpdating { get; }

        bool IsDownloading { get; }
    }
}
