namespace BrireTo.SDK.TelvoTec.Interface
{
    /// <summary>
    /// File merge of two data files of one measurement; the input taken as first gives the merged
    /// file its header.
    /// </summary>
    public interface IM730FileMerge : IFileMerge
    {
    }
}
