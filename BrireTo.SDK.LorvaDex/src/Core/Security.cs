namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Transport security of a meter connection; None is 0, Tls a secured (https) link.
    /// </summary>
    public enum Security
    {
        None = 0,
        Tls = 1
    }
}
