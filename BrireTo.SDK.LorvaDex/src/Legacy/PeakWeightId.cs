namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Frequency weighting of the peak detector.
    /// </summary>
    public enum PeakWeightId
    {
    }
}
