using BrireTo.SDK.VelveDor.Update;
using BrireTo.SDK.VelveDor.ViewModels;

namespace DrariTec.Utilities
{
    /// <summary>
    /// Makes the update manager that updates one of the app's meters.
    /// </summary>
    public class UpdateManagerFactory : IUpdateManagerFactory
    {
        public UpdateManager CreateUpdateManager() => new UpdateManager();
    }
}
