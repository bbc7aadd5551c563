namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Detector a level or spectrum belongs to.
    /// </summary>
    public enum DetectorId
    {
    }
}
