namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// FFT window.
    /// </summary>
    public enum FftWindow
    {
    }
}
