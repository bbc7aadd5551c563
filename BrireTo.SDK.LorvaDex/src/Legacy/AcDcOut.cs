namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// AC/DC output setting of one axis of a human vibration meter.
    /// </summary>
    public enum AcDcOut
    {
    }
}
