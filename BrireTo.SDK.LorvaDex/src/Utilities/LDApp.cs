namespace BrireTo.SDK.LorvaDex.Utilities
{
    using GalaSoft.MvvmLight.Ioc;

    /// <summary>
    /// The running application's shared services, for the static helpers that have no container
    /// of their own.
    /// </summary>
    public class LDApp
    {
        private ILogProvider _logProvider;

        public static LDApp Instance { get; } = new LDApp();

        /// <summary>
        /// The provider set here, else the one registered in the default container.
        /// </summary>
        public ILogProvider LogProvider
        {
            get
            {
                return _logProvider ?? (SimpleIoc.Default.IsRegistered<ILogProvider>() ? SimpleIoc.Default.GetInstance<ILogProvider>() : null);
            }
            set { _logProvider = value; }
        }
    }
}
