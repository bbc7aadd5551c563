namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Which property set a meter model reads.
    /// </summary>
    public enum PropSetType
    {
    }
}
