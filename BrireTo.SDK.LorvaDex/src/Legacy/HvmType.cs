namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Model of a human vibration meter.
    /// </summary>
    public enum HvmType
    {
    }
}
