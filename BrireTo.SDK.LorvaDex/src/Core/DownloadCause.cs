/*
 * Why a download began. None is an alias of Unknown, which is 0.
 */
namespace BrireTo.SDK.LorvaDex.Core
{
    public enum DownloadCause
    {
        Unknown = 0,
        Manual,
        Automatic,
        None = Unknown
    }
}
