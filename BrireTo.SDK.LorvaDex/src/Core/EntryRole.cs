namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// What an entry of the project tree stands for.
    /// </summary>
    public enum EntryRole
    {
        Project
    }
}
