namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Accelerometer type of a human vibration meter.
    /// </summary>
    public enum SensorType
    {
    }
}
