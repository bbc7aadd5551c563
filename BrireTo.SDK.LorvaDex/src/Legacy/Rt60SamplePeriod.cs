namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// RT60 sample period.
    /// </summary>
    public enum Rt60SamplePeriod
    {
    }
}
