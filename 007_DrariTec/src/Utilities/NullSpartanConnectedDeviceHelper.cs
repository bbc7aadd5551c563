using BrireTo.SDK.LorvaDex.Interface;

namespace DrariTec.Utilities
{
    /// <summary>
    /// Empty ISpartanConnectedDeviceHelper; expecting or cancelling a DFU-mode device changes no
    /// state.
    /// </summary>
    public class NullSpartanConnectedDeviceHelper : ISpartanConnectedDeviceHelper
    {

        #region ISpartanConnectedDeviceHelper implementation

        public void CancelExpectationOfDfuModeDevice()
        {
        }

        public void ExpectingDfuModeDevice( ILDConnection conn )
        {
        }

        #endregion
    }
}
