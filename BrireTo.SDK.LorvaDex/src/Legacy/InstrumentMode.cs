namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Instrument mode of a sound level meter record.
    /// </summary>
    public enum InstrumentMode
    {
        TakeMeasurement = 0
    }
}
