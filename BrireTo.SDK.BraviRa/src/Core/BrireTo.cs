using BrireTo.SDK.BraviRa.Services;
using BrireTo.SDK.BraviRa.Utilities;
using BrireTo.SDK.LorvaDex.Interface;
using GalaSoft.MvvmLight.Ioc;

namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// The services the meter monitors share. Each is the one set here, else the one registered
    /// in the default container (null when neither); the connections of the attached meters are
    /// kept here.
    /// </summary>
    public sealed class BrireTo
    {
        private IPersistenceManager _persistence;
        private KnownMeterManager _knownMeterManager;

        private BrireTo()
        {
        }

        public static BrireTo Instance { get; } = new BrireTo();

        public IPersistenceManager Persistence
        {
            get => _persistence ?? Registered<IPersistenceManager>();
            set => _persistence = value;
        }

        public KnownMeterManager KnownMeterManager
        {
            get => _knownMeterManager ?? Registered<KnownMeterManager>();
            set => _knownMeterManager = value;
        }

        public ConnectionsManager ConnectionsManager { get; } = new ConnectionsManager();

        private static T Registered<T>() where T : class
        {
            return SimpleIoc.Default.IsRegistered<T>() ? SimpleIoc.Default.GetInstance<T>() : null;
        }
    }
}
