namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Units selected on a human vibration meter.
    /// </summary>
    public enum HvmUnits
    {
    }
}
