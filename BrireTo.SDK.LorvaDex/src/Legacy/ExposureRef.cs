namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Exposure reference of a human vibration meter.
    /// </summary>
    public enum ExposureRef
    {
    }
}
