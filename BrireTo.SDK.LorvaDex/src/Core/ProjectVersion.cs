namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Which layout a project or meter entry was loaded from: an older list, or the current store.
    /// </summary>
    public enum ProjectVersion
    {
        Legacy,
        Contemporary
    }
}
