namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Preamplifier type.
    /// </summary>
    public enum PreampType
    {
    }
}
