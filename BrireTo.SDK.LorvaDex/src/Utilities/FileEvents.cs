using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using System;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    #region File{Read,Write,Event}EventHandler Arg File Causes
    /// <summary>
    /// Successful is 0, so a zeroed or default cause reads as success.
    /// </summary>
    public enum FileEventCause
    {
        Successful = 0,              // file operation was successful
        Failure = 1,                 // file operation failed
        Canceled = 2,                // file operation was canceled
        /// <summary>
        /// Means a read was not attempted, which is different from Failure.
        /// </summary>
        Precondition = 3,            // A precondition to read the file wasn't met
        None = 4,                    // no cause: a plain progress report
    }
    #endregion
    #region File{Read,Write,}Event Definitions
    /// <summary>
    /// One handler type per event-args type; read and write events carry different args.
    /// </summary>
    public delegate void FileReadEventHandler(object sender, FileReadEventArgs e);
    public delegate void FileWriteEventHandler(object sender, FileWriteEventArgs e);
    public delegate void FileEventHandler(object sender, FileEventArgs e);
    #endregion
}
