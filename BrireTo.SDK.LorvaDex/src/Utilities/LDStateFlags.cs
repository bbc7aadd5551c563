namespace BrireTo.SDK.LorvaDex.Utilities
{
    /// <summary>
    /// Legacy LD State flags accessor
    /// </summary>
    public static class LDStateFlags
    {
        /// <summary>
        /// Whether any meter is upgrading
        /// </summary>
        private static bool s_isAnyMeterUpgrading;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is any meter upgrading.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is any meter upgrading; otherwise, <c>false</c>.
        /// </value>
        public static bool IsAnyMeterUpgrading
        {
            // This flag is static, so one value is shared by every meter and every caller in the
            // process, not held per meter.
            set
            {
            }
        }
    }
}
