namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Options of the meter's advanced functions.
    /// </summary>
    public static class Advanced
    {
        /// <summary>
        /// How a meter runs its magnetic sensor scan.
        /// </summary>
        public enum MeterMagnetScan
        {
            Standard = 0,
            Extended = 1
        }
    }
}
