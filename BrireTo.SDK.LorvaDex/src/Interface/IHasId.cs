namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// An entry with a numeric id.
    /// </summary>
    public interface IHasId
    {
        int Id { get; }
    }
}
