namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// File operations; Unknown is -1 and Rename begins the count at 0, so the order fixes each
    /// value.
    /// </summary>
    public enum FileOperationCommand
    {
        Unknown = -1,
        Rename,             // to, from
        Copy,               // to, from
        Move,               // to, from
        Delete,             // filename
        CopyAll,            // to storage, from storage
        MoveAll,            // to storage, from storage
        DeleteAll,          // storage card
        ViewFile,           // file spec
        LoadSettings,       // filename
        CloseFile,          // file spec
        CreateAverage,      // file spec
        ContinueAverage,    // file spec
        /// <summary>
        /// The trailing comments give each command's arguments; to, from means the destination
        /// comes first.
        /// </summary>
        DeleteList,
        GetDisposition,     // get disposition for filename
        SendFileToCloud,
        SendAllFilesToCloud
    }
}
