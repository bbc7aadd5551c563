namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Index of the detector a record was measured with.
    /// </summary>
    public enum DetectorNdx
    {
    }
}
