namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Auto-store setting of a human vibration meter.
    /// </summary>
    public enum AutoStoreMode
    {
    }
}
