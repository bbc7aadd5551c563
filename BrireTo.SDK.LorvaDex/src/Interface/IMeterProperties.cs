using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Identity of a meter.
    /// </summary>
    public interface IMeterProperties
    {
        string SerialNumber { get; set; }
        DeviceType DeviceType { get; set; }
        MeterType MeterType { get; set; }

        /// <summary>
        /// Key built from the device type and serial number.
        /// </summary>
        string ModelKey { get; }
    }
}
