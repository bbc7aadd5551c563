namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Interval time setting of a human vibration meter.
    /// </summary>
    public enum IntervalTimeEnum
    {
    }
}
