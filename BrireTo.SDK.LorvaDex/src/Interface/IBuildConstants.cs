namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Constants stamped into the build.
    /// </summary>
    public interface IBuildConstants
    {
        string Version { get; }
        string Type { get; }
        string Year { get; }
    }
}
