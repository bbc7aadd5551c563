namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// FFT regression range.
    /// </summary>
    public enum FftRegressionRange
    {
    }
}
