/*
 * Supplies a device panel view model type for the mobile app that adds nothing to the shared
 * panel, so the container can build it from the same services.
 */
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.BraviRa.Interface;
using BrireTo.SDK.BraviRa.Monitors;
using BrireTo.SDK.BraviRa.Utilities;
using BrireTo.SDK.ObviRa.Interface;
using BrireTo.SDK.ObviRa.Protocols;
using BrireTo.SDK.VelveDor.Interface;
using BrireTo.SDK.VelveDor.ViewModels;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Views;
using System.Reactive.Linq;

namespace DrariTec.ViewModels
{
    /// <summary>
    /// Its one constructor is marked for MvvmLight's SimpleIoc to use. It passes all eleven
    /// services through to the base in the order it receives them.
    /// </summary>
    public class DevicePanelViewModelMobile : DevicePanelViewModel
    {
        /// <summary>
        /// Takes the same services as the device panel, from the container.
        /// </summary>
        [PreferredConstructor]
        public DevicePanelViewModelMobile(
            KnownMeterReader meterReader,
            IConnectionService connService,
            IModelFactory modelFactory,
            INavigationService navigationService,
            IPersistenceManager persistenceManager,
            IAutomatedDownloadManager automatedDownloadManager,
            IPortProvider portProvider,
            IOwnMeterCollection meterCollection,
            IRemoteResourceCache remoteResourceCache,
            ISpartanConnectedDeviceHelper spartanConnectedDeviceHelper,
            ICommonUtilities commonUtilities)
            : base(meterReader, connService, modelFactory, navigationService, persistenceManager, automatedDownloadManager,
                portProvider, meterCollection, remoteResourceCache, spartanConnectedDeviceHelper, commonUtilities)
        {
        }
    }
}
