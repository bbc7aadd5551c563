namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Frequency weighting of the RMS detector.
    /// </summary>
    public enum RmsWeightId
    {
    }
}
