using System;
using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.VelveDor.Utilities
{
    /// <summary>
    /// What automatic downloading does.
    /// </summary>
    [Flags]
    public enum DownloadTypes
    {
        None = 0,
        RetrieveFiles = 1
    }

    public static class DownloadEventExtensions
    {
        /// <summary>
        /// What the setting has done: files are retrieved only when downloading is automatic.
        /// </summary>
        public static DownloadTypes GetEvents(this DownloadEvent downloadEvent) =>
            downloadEvent == DownloadEvent.Automatic ? DownloadTypes.RetrieveFiles : DownloadTypes.None;
    }
}
