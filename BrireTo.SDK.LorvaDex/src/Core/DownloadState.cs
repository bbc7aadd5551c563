/*
 * A download progress callback that receives the state, a byte count and an LDError, plus the
 * download states, numbered 0 to 6.
 */
namespace BrireTo.SDK.LorvaDex.Core
{
    public delegate bool DownloadStatusUpdate(
        DownloadState state,
        int bytesDownloaded, 
        LDError error);

    public enum DownloadState
    {
        Starting    = 0,
        Restarting  = 1,
        Downloading = 2,
        Done        = 3,
        Fail        = 4,
        Cancelled   = 5,
        Waiting     = 6
    }
}
