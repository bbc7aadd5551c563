using BrireTo.SDK.LDDialogServiceStd;
using BrireTo.SDK.VelveDor.Update;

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
        /// The registered update manager, else one shared by the application.
        /// </summary>
        public static UpdateManager UpdateManager
        {
            get => IoC.Get<UpdateManager>() ?? (s_updateManager ?? (s_updateManager = new UpdateManager()));
            set => s_updateManager = value;
        }
    }
}
