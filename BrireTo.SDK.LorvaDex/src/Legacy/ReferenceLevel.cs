namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// dB reference level of a human vibration meter.
    /// </summary>
    public enum ReferenceLevel
    {
    }
}
