using System.Threading.Tasks;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Follows Spartan meters over their connection: a meter restarting in DFU mode, and the serial
    /// number a meter reports.
    /// </summary>
    public interface ISpartanConnectedDeviceHelper
    {
        void ExpectingDfuModeDevice(ILDConnection conn);

        void CancelExpectationOfDfuModeDevice();

        /// <summary>
        /// Asks the meter for its serial number; false when it gave none.
        /// </summary>
        Task<bool> RequestDeviceSerialNumber(ILegacyCompliant device);
    }
}
