/*
 * Gives one meter's calibration database a query path and a change path. Queries go out as an SDK
 * function call carrying the SQL and its parameters. Change sets go out as a command carrying the
 * table name and the body's UTF-8 bytes. Both calls pass straight to the meter model given at
 * construction and return its pending JSON response.
 */
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;

namespace BrireTo.SDK.LorvaDex.Utilities.AudCal
{
    public partial class AudCalDatabaseComm : IAudCalDatabaseComm
    {
        /// <summary>
        /// SDK function that runs a query on the meter's calibration database.
        /// </summary>
        private const string QueryFunction = "AudCalQuery";

        /// <summary>
        /// Command that carries a change set to the meter's calibration database.
        /// </summary>
        private const string ChangesCommand = "AudCalChanges";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AudCalDatabaseComm(IMeterModel meter, IPersistenceManager options)
        {
            // A null meter throws here, before its serial number is read below.
            _meter = meter ?? throw new ArgumentNullException(nameof(meter));
            Meter = meter;
            // The serial number is read only once, so the property keeps the value the meter had
            // at construction.
            SerialNumber = meter.SerialNumber;
        }

        private readonly IMeterModel _meter;

        public IMeterModel Meter { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public string SerialNumber { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public string HldVersion { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public string ModelKey { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public MeterType MeterType { [MethodImpl(MethodImplOptions.NoInlining)] get; }

        /// <summary>
        /// Set by whoever builds the PC's end, in the object initializer.
        /// </summary>
        public bool IsPc { [MethodImpl(MethodImplOptions.NoInlining)] get; init; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Task<JsonResponse> QueryAsync(string sql, IDictionary<string, object> parameters = null)
        {
            // The parameters are copied into a new dictionary, so later edits to the caller's
            // dictionary don't reach the call. A null argument still sends an empty "params"
            // entry.
            var args = new Dictionary<string, object>
            {
                ["sql"] = sql,
                ["params"] = parameters == null ? new Dictionary<string, object>() : new Dictionary<string, object>(parameters)
            };
            return _meter.CallSdkAsync(QueryFunction, args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Task<JsonResponse> SendChangesAsync(string table, string body)
        {
            // A null body sends zero bytes instead of failing in the encoder.
            return _meter.SendCommandAsync(ChangesCommand, table, Encoding.UTF8.GetBytes(body ?? string.Empty));
        }
    }
}
