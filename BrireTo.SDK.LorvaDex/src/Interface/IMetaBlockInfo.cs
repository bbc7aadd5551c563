namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Manifest entry: where a meta block lies in the file. Offset and Length are -1 until the
    /// block was located.
    /// </summary>
    public interface IMetaBlockInfo : IMetaBlock
    {
        long Offset { get; set; }

        long Length { get; set; }

        string ExtraInfo { get; set; }
    }
}
