using BrireTo.SDK.LDDialogServiceStd;
using BrireTo.SDK.VelveDor.Update;
using BrireTo.SDK.VelveDor.ViewModels;

namespace BrireTo.SDK.VelveDor
{
    /// <summary>
    /// The application-wide services the meter view models use.
    /// </summary>
    public static class Sys
    {
        private static UpdateManager s_updateManager;

        /// <summary>
        /// The registered dialog service, else the default one.
        /// </summary>
        public static ILDDialogService DialogService => IoC.Get<ILDDialogService>() ?? LDDialogServiceStd.DialogService.Default;

        /// <summary>
        /// The registered update manager, else a new one of the application's update manager
        /// factory, else one shared by the application.
        /// </summary>
        public static UpdateManager UpdateManager
        {
            get => IoC.Get<UpdateManager>() ?? IoC.Get<IUpdateManagerFactory>()?.CreateUpdateManager()
                ?? (s_updateManager ?? (s_updateManager = new UpdateManager()));
            set => s_updateManager = value;
        }
    }
}
