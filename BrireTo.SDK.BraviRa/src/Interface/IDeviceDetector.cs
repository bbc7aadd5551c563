using System;
using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.BraviRa.Interface
{
    /// <summary>
    /// Reports meters attached to and detached from this machine.
    /// </summary>
    public interface IDeviceDetector : IDisposable
    {
        event EventHandler<DeviceDetectionEventArgs> Attached;

        event EventHandler<DeviceDetectionEventArgs> Detached;

        /// <summary>
        /// Looks at the attached devices now; with <paramref name="reportAll"/> every attached
        /// device is reported again, not only the changes.
        /// </summary>
        void Trigger(bool reportAll);
    }
}
