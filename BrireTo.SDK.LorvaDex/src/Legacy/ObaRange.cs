namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Octave band analysis range.
    /// </summary>
    public enum ObaRange
    {
    }
}
