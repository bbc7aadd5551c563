/*
 * Implements the port provider so that no port is allocated and returned ports are ignored.
 */
using BrireTo.SDK.BraviRa.Interface;

namespace DrariTec.Utilities
{
    public class NullPortProvider : IPortProvider
    {
        #region IPortProvider implementation

        /// <summary>
        /// No port is handed out.
        /// </summary>
        public ushort GetPort(string channelName) => 0;

        /// <summary>
        /// Accepts any port, including the 0 from GetPort, and keeps no record of it.
        /// </summary>
        public void ReturnPort( ushort port )
        {
        }

        #endregion
    }
}
