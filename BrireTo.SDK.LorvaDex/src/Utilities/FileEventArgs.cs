/*
 * Base event data for file reads and writes: a position, a size, and failure details that default
 * to none.
 */
using System;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    public partial class FileEventArgs : EventArgs
    {
        public long Position { get; set; }
        public long Size { get; set; }
        public bool Failed { get; set; } = false;
        public FileEventCause Cause { get; set; } = FileEventCause.None;
        public string Message { get; set; } = String.Empty;
    }
}
