namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Gain setting of one axis of a human vibration meter.
    /// </summary>
    public enum AxisGain
    {
    }
}
