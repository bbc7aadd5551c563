namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Measurement mode of a human vibration meter.
    /// </summary>
    public enum OperatingMode
    {
        HandArm = 0,
        WholeBody = 1
    }
}
