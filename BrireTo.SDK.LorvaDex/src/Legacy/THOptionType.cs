namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Value type of a time history option or item.
    /// </summary>
    public enum THOptionType
    {
    }
}
