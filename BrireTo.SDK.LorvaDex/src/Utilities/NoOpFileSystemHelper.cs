using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    /// <summary>
    /// Used where no per-file access grant is needed, so GrantAccessToFile deliberately does
    /// nothing.
    /// </summary>
    public class NoOpFileSystemHelper : IFileSystemHelper
    {
        public void GrantAccessToFile(string path)
        {
            // Do nothing here - only needed on iOS
        }
    }
}
