namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Platform file-system operations.
    /// </summary>
    public interface IFileSystemHelper
    {
        void GrantAccessToFile(string path);
    }
}
