namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// An object that serializes itself through an archive.
    /// </summary>
    public interface IArchive
    {
        void Serialize(IArchive ar);
    }
}
