namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Device file type of an upload; its lowercased name is sent in the request.
    /// </summary>
    public enum VerbatimTransferFileType
    {
    }
}
