using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.LorvaDex.Utilities.AudCal
{
    public partial class AudCalDatabaseComm : IAudCalDatabaseComm
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AudCalDatabaseComm(IMeterModel meter, IPersistenceManager options)
        {
          
        }

        private readonly IMeterModel _meter;

        /// <summary>
        /// These get-only properties can be set only during construction, so they keep what the
        /// constructor assigned for the object's lifetime.
        /// </summary>
        public IMeterModel Meter { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public string SerialNumber { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public string HldVersion { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public string ModelKey { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public MeterType MeterType { [MethodImpl(MethodImplOptions.NoInlining)] get; }
    }
}
