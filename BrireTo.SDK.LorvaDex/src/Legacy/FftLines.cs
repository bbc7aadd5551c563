namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// FFT line count.
    /// </summary>
    public enum FftLines
    {
    }
}
