namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Octave band analysis bandwidth.
    /// </summary>
    public enum ObaBandwidth
    {
    }
}
