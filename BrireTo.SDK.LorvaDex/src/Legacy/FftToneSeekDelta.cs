namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// FFT tone seek delta.
    /// </summary>
    public enum FftToneSeekDelta
    {
    }
}
