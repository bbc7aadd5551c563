namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// The block of one history interval: the interval measurements of its Ln detectors, kept
    /// under this block level and the interval's block number.
    /// </summary>
    public static class IntervalMeasurementBlock
    {
        public const int BlockLevel = 1;
    }
}
