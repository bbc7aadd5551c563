/*
 * Implements the device helper so that no device work happens: serial-number requests complete at
 * once with false, and DFU-mode expectations are neither recorded nor cancelled.
 */
using BrireTo.SDK.LorvaDex.Interface;

namespace DrariTec.Utilities
{
    public class NullSpartanConnectedDeviceHelper : ISpartanConnectedDeviceHelper
    {

        #region ISpartanConnectedDeviceHelper implementation

        /// <summary>
        /// No serial number is asked of a device.
        /// </summary>
        public System.Threading.Tasks.Task<bool> RequestDeviceSerialNumber(ILegacyCompliant device) => System.Threading.Tasks.Task.FromResult(false);

        public void CancelExpectationOfDfuModeDevice()
        {
        }

        /// <summary>
        /// The connection is ignored, so a later CancelExpectationOfDfuModeDevice has nothing to
        /// undo.
        /// </summary>
        public void ExpectingDfuModeDevice( ILDConnection conn )
        {
        }

        #endregion
    }
}
