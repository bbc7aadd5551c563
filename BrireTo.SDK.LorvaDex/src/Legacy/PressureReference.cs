namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Reference pressure the calibration of a sound level meter record was made against, stored
    /// as the meter's number for it in the Ln configuration block.
    /// </summary>
    public enum PressureReference
    {
    }
}
