/*
 * Device file status, explicitly numbered 0 to 4, with Offline as 0.
 */
namespace BrireTo.SDK.LorvaDex.Core
{
    public enum FileState
    {
        Offline = 0,
        NoFiles = 1,
        HasFiles = 2,
        Downloading = 3,
        AutoDownloadEnabled = 4
    }
}
