namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Microphone capsule set in the user preferences of a sound level meter record, stored as the
    /// meter's number for it.
    /// </summary>
    public enum MeterMicCap
    {
    }
}
