using System;
using BrireTo.SDK.LorvaDex.Interface;
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    /// <summary>
    /// Class CommonUtilities.
    /// </summary>
    public class CommonUtilities : ICommonUtilities
    {
        /// <summary>
        /// The _environment
        /// </summary>
        private readonly ILdEnvironment _environment;
        /// <summary>
        /// The _log
        /// </summary>
        private readonly ILogProvider _log;
        /// <summary>
        /// The _data store provider
        /// </summary>
        private readonly IDataStoreProvider _dataStoreProvider;
        /// <summary>
        /// The _async conditional
        /// </summary>
        private readonly IAsyncConditional _asyncConditional;
        /// <summary>
        /// The _dispatcher helper
        /// </summary>
        private readonly IDispatcherHelper _dispatcherHelper;
        /// <summary>
        /// The _options
        /// </summary>
        private readonly IPersistenceManager _options;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonUtilities"/> class.
        /// </summary>
        /// <param name="environment">The environment.</param>
        /// <param name="logProvider">The log provider.</param>
        /// <param name="dataStoreProvider">The data store provider.</param>
        /// <param name="asyncConditional">The asynchronous conditional.</param>
        /// <param name="dispatcherHelper">The dispatcher helper.</param>
        /// <param name="options">The options.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public CommonUtilities(ILdEnvironment environment, ILogProvider logProvider, IDataStoreProvider dataStoreProvider, IAsyncConditional asyncConditional, IDispatcherHelper dispatcherHelper, IPersistenceManager options)
        {
            Environment = environment;
            LogProvider = logProvider;
            DataStoreProvider = dataStoreProvider;
            AsyncConditional = asyncConditional;
            DispatcherHelper = dispatcherHelper;
            Options = options;
        }

        /// <summary>
        /// Gets the environment.
        /// </summary>
        /// <value>The environment.</value>
        public ILdEnvironment Environment
        {
            // This and the following get-only auto-properties can only be assigned in the
            // constructor, so the dependencies stay fixed for the lifetime of the instance.
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get;
        }
        /// <summary>
        /// Gets the log provider.
        /// </summary>
        /// <value>The log provider.</value>
        public ILogProvider LogProvider
        {
            // LogProvider is fixed once the constructor has run.
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get;
        }
        /// <summary>
        /// Gets the data store provider.
        /// </summary>
        /// <value>The data store provider.</value>
        public IDataStoreProvider DataStoreProvider
        {
            // DataStoreProvider is fixed once the constructor has run.
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get;
        }
        /// <summary>
        /// Gets the asynchronous conditional.
        /// </summary>
        /// <value>The asynchronous conditional.</value>
        public IAsyncConditional AsyncConditional
        {
            // AsyncConditional is fixed once the constructor has run.
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get;
        }
        /// <summary>
        /// Gets the dispatcher helper.
        /// </summary>
        /// <value>The dispatcher helper.</value>
        public IDispatcherHelper DispatcherHelper
        {
            // DispatcherHelper is fixed once the constructor has run.
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get;
        }
        /// <summary>
        /// Gets the options.
        /// </summary>
        /// <value>The options.</value>
        public IPersistenceManager Options
        {
            // Options is fixed once the constructor has run, and it is the persistence manager
            // passed to the constructor.
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get;
        }
    }
}
