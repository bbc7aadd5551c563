using BrireTo.SDK.LorvaDex.Interface;
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    /// <summary>
    /// Class AutoDownloadServiceConfig.
    /// </summary>
    public class AutoDownloadServiceConfig
    {
        /// <summary>
        /// The configurations
        /// </summary>
        private readonly BatchObservableCollection<IndividualAutoDownloadCase> _configurations;
        /// <summary>
        /// Gets the storage location.
        /// </summary>
        /// <value>The storage location.</value>
        public static string StorageLocation 
        {
            // StorageLocation is a static get-only auto-property, so every instance shares one
            // value, and it can only be assigned by a static initializer or the static
            // constructor.
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get;
        }

        /// <summary>
        /// Gets the configurations.
        /// </summary>
        /// <value>The configurations.</value>
        public BatchObservableCollection<IndividualAutoDownloadCase> Configurations
        {
            // The collection reference cannot be replaced after construction, but its contents can
            // still change and raise notifications to whoever subscribed.
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get;
        }

        /// <summary>
        /// Migrates the defaults.
        /// </summary>
        /// <param name="options">The options.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void MigrateDefaults(IPersistenceManager options)
        {
        }
    }
}
