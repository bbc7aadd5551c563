namespace BrireTo.SDK.TelvoTec.Helper
{
    /// <summary>
    /// Conversions of the levels a meter stores.
    /// </summary>
    public static class DoseHelper
    {
        /// <summary>
        /// A level stored as the base-10 logarithm of its power ratio (in bels), in dB.
        /// </summary>
        public static float LogToFloat(double logLevel)
        {
            return (float)(10.0 * logLevel);
        }
    }
}
