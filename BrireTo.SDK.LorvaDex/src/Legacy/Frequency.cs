namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Frequency band setting of a sound level meter record.
    /// </summary>
    public enum Frequency
    {
    }
}
