namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Which of a meter's MAC addresses is meant: the one it reports as its own, or the one of its
    /// left network port.
    /// </summary>
    public enum MACType
    {
        Regular,
        Left
    }
}
