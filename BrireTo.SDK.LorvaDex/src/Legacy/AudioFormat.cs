namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Format of recorded audio.
    /// </summary>
    public enum AudioFormat
    {
    }
}
