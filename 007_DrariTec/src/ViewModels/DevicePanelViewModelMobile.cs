using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.BraviRa.Monitors;
using BrireTo.SDK.ObviRa.Protocols;
using BrireTo.SDK.VelveDor.ViewModels;
using System.Reactive.Linq;

namespace DrariTec.ViewModels
{
    /// <summary>
    /// Mobile variant of the device panel. It adds nothing to the base behaviour.
    /// </summary>
    public class DevicePanelViewModelMobile : DevicePanelViewModel
    {


    }
}
