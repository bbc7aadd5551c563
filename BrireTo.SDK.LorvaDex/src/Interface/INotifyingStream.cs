using System;
using System.IO;
using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// A file stream that reports reads, writes and closing, used to follow a download.
    /// </summary>
    public interface INotifyingStream : IDisposable
    {
        event FileReadEventHandler NotifyRead;
        event FileWriteEventHandler NotifyWrite;
        event FileEventHandler NotifyClose;

        bool IsClosed { get; }

        /// <summary>
        /// Marks the transfer as failed.
        /// </summary>
        void Failed(FileEventCause cause = FileEventCause.Failure, string message = "");

        /// <summary>
        /// Path of the file being written.
        /// </summary>
        string CurrentFilePathName => (this as FileStream)?.Name;

        long ByteCount => (this as Stream)?.Length ?? 0L;

        DateTime WriteTime => CurrentFilePathName != null ? File.GetLastWriteTime(CurrentFilePathName) : default;

        /// <summary>
        /// True while the stream is open, i.e. the download is still going on.
        /// </summary>
        bool Downloading => !IsClosed;

        bool Writing => !IsClosed && ((this as Stream)?.CanWrite ?? false);
    }
}
