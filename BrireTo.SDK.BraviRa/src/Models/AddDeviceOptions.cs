namespace BrireTo.SDK.BraviRa.Models
{
    /// <summary>
    /// How a meter found by a monitor is added to the known meters.
    /// </summary>
    public class AddDeviceOptions
    {
        /// <summary>
        /// Add the meter even when the user has not chosen to add found meters.
        /// </summary>
        public bool ForceMonitorAdd { get; set; }

        /// <summary>
        /// The meter was found on the network.
        /// </summary>
        public bool IsNetwork { get; set; }
    }
}
