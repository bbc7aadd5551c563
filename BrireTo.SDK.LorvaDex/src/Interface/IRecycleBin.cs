namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Moves files to the recycle bin of the system instead of deleting them.
    /// </summary>
    public interface IRecycleBin
    {
        void Delete(string path);
    }
}
