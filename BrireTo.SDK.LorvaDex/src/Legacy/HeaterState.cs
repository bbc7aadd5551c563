namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// State of the weather sensor heater.
    /// </summary>
    public enum HeaterState
    {
    }
}
