namespace BrireTo.SDK.LorvaDex.Utilities
{
    using BrireTo.SDK.LorvaDex.Interface;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Builds data stores from the path provider and environment; MVVM Light uses this constructor
    /// when resolving.
    /// </summary>
    public class DataStoreProvider : IDataStoreProvider
    {
        private readonly IPathProvider _pathProvider;
        private readonly ILdEnvironment _ldEnvironment;

        [GalaSoft.MvvmLight.Ioc.PreferredConstructor, MethodImpl(MethodImplOptions.NoInlining)]
        public DataStoreProvider(IPathProvider pathProvider, ILdEnvironment ldEnvironment)
        {
            this._pathProvider = pathProvider;
            this._ldEnvironment = ldEnvironment;
        }
    }
}
