namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Flag of a time history option.
    /// </summary>
    public enum THOptionFlag
    {
    }
}
