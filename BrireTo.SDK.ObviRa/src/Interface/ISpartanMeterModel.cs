using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.ObviRa.Utilities;

namespace BrireTo.SDK.ObviRa.Interface
{
    /// <summary>
    /// A meter of the Spartan family: its commands go through <see cref="NetComm"/>.
    /// </summary>
    public interface ISpartanMeterModel : IMeterModel
    {
        /// <summary>
        /// The command channel to the meter.
        /// </summary>
        NetComm NetComm { get; }

        /// <summary>
        /// The meter's fixed values (firmware and hardware versions).
        /// </summary>
        SpartanMemMapStatic MemMapStatic { get; }
    }
}
