namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Transport security of a meter connection; None is 0.
    /// </summary>
    public enum Security
    {
        None = 0
    }
}
