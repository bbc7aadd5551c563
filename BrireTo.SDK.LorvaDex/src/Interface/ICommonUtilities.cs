using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Bundles the common services, so one object can be handed on instead of six.
    /// </summary>
    public interface ICommonUtilities
    {
        ILdEnvironment Environment { get; }
        ILogProvider LogProvider { get; }
        IDataStoreProvider DataStoreProvider { get; }
        IAsyncConditional AsyncConditional { get; }
        IDispatcherHelper DispatcherHelper { get; }
        IPersistenceManager Options { get; }
    }
}
