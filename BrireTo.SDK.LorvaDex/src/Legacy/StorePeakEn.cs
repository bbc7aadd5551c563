namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Peak storing setting of a human vibration meter.
    /// </summary>
    public enum StorePeakEn
    {
    }
}
