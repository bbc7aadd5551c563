namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Integration method of a human vibration meter.
    /// </summary>
    public enum IntMethod
    {
    }
}
