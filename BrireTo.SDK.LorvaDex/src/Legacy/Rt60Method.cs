namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// RT60 trigger method.
    /// </summary>
    public enum Rt60Method
    {
    }
}
