/*
 * Holds the meter view model for firmware work; AutomatedDownloadManager builds one per located
 * meter before extracting its zipped firmware.
 */
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.VelveDor.Interface;
using BrireTo.SDK.VelveDor.ViewModels.FileManagement;

namespace BrireTo.SDK.VelveDor.Utilities
{
  public partial class M831CZippedFirmwareUtility : IZippedFirmwareFile
  {
    private readonly IMeterViewModel _vm;

    #region Constructor
    public M831CZippedFirmwareUtility(IMeterViewModel vm)
    {
      _vm = vm;
    }
    #endregion
  }
}
