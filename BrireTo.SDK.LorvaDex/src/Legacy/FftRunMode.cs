namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// FFT run mode.
    /// </summary>
    public enum FftRunMode
    {
    }
}
