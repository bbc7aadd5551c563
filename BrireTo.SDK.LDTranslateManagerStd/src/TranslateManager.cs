/*
 * Holds the settings a TranslateManager is built with: either a data store provider or a
 * translator factory, plus the limitMeasHist flag kept as _limitFor32Bit.
 */
using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Services;
using BrireTo.SDK.TelvoTec.Interface;
using ServiceLocator = BrireTo.SDK.TelvoTec.Core.ServiceLocator;

namespace BrireTo.SDK.LDTranslateManagerStd
{
    public partial class TranslateManager : BrireTo.SDK.LDTranslateManagerStd.Interface.ITranslateManager
    {
        /// <summary>
        /// Set only by the factory constructor, and stays null when the manager is built with a
        /// data store provider.
        /// </summary>
        readonly ITranslatorFactory _factory;
        private bool _limitFor32Bit;
        /// <summary>
        /// Set only by the first constructor, so it is null when the factory constructor is used or
        /// no provider is given.
        /// </summary>
        private IDataStoreProvider _dataStoreProvider;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TranslateManager(IDataStoreProvider dataStoreProvider = null, bool limitMeasHist = true)
        {
            // Careful: anything referenced will be loaded!
            // Put breakpoints in static constructors to debug ad hoc loading issues
            _limitFor32Bit = limitMeasHist;
            _dataStoreProvider = dataStoreProvider;

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TranslateManager(ITranslatorFactory factory, bool limitMeasHist = true)
        {
            _factory = factory;
            _limitFor32Bit = limitMeasHist;
        }
    }
}
