using BrireTo.SDK.VelveDor.Update;

namespace BrireTo.SDK.VelveDor.ViewModels
{
    /// <summary>
    /// The factory the application registers for the update managers of its meters.
    /// </summary>
    public interface IUpdateManagerFactory
    {
        /// <summary>
        /// A manager for one meter update.
        /// </summary>
        UpdateManager CreateUpdateManager();
    }
}
