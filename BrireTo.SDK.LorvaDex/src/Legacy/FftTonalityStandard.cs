namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// FFT tonality standard.
    /// </summary>
    public enum FftTonalityStandard
    {
    }
}
