namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// RT60 or RTA bandwidth.
    /// </summary>
    public enum Rt60Bandwidth
    {
    }
}
