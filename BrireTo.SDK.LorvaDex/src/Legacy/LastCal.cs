namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Calibration state bits of the last calibration of a sound level meter record, as stored in
    /// the calibration block.
    /// </summary>
    public enum LastCal
    {
    }
}
