namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// FFT frequency span.
    /// </summary>
    public enum FftFrequencySpan
    {
    }
}
