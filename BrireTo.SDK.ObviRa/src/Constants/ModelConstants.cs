namespace BrireTo.SDK.ObviRa
{
    /// <summary>
    /// Constants of the meter models.
    /// </summary>
    public static class ModelConstants
    {
        /// <summary>
        /// Start of every meter model's key; the device type and serial number follow.
        /// </summary>
        public const string MeterModelKeyPrefix = "MeterModel_";
    }
}
