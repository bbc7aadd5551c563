namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Identifies a time history option or item.
    /// </summary>
    public enum THOptionId
    {
    }
}
