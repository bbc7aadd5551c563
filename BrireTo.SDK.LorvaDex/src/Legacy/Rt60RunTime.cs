namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// RT60 run time.
    /// </summary>
    public enum Rt60RunTime
    {
    }
}
