using System.Collections.Generic;
using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.LorvaDex.Utilities.AudCal
{
    public class AudCalDatabaseIo : IAudCalDatabaseIo
    {
        #region fields

        private readonly string[] _tablesReferencingModelsAndManufacturers;
        private readonly ILdEnvironment _ldEnvironment;
        private ILogFile _log;

        #endregion
        #region constructor
        
        /// <summary>
        /// NoInlining keeps each marked method as its own frame, so it shows by name in stack
        /// traces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AudCalDatabaseIo(ILogProvider logProvider, ILdEnvironment ldEnvironment)
        {
        }

        #endregion

        #region 'big' functions



        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PruneChanges(Dictionary<string, JObject> mergeToOther, IDictionary<string, JObject> mergeToPC)
        {
        }


        #endregion
    }
}
