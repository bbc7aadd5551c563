/*
 * Declares operations for syncing tables between two database endpoints, each reached through
 * IAudCalDatabaseComm. Entries are passed around as JArray, JToken or string-keyed JObject
 * dictionaries, and results come back as MethodResponse wrappers, tuples or plain tasks. The
 * interface holds signatures only, so the order of calls is left to implementers and callers.
 */
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace BrireTo.SDK.LorvaDex.Utilities {
    public interface IAudCalDatabaseIo {
        [MethodImpl(MethodImplOptions.NoInlining)] Dictionary<string, JObject> ConvertToDictionary(JArray results, string tableName);
        /// <summary>
        /// Besides the bool result, this reports two counts and a body string through out
        /// parameters, which C# requires to be assigned on every normal return, including a false
        /// one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] bool GenerateJson(string table, IEnumerator<JToken> input, out int copyCounter, out int updateCounter, out string body);
        [MethodImpl(MethodImplOptions.NoInlining)] Task<MethodResponse<JArray>> GetEntries(IAudCalDatabaseComm src, string tableName, string where=null);
        [MethodImpl(MethodImplOptions.NoInlining)] string GetKeyForTable(string tableName, JObject item);
        /// <summary>
        /// Returns both sync times as one named int tuple from a single awaited call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] Task<(int pcSyncTime, int dataSyncTime)> GetLastSyncTimes(IAudCalDatabaseComm pc, IAudCalDatabaseComm other);
        [MethodImpl(MethodImplOptions.NoInlining)] void PruneChanges(Dictionary<string, JObject> mergeToOther, IDictionary<string, JObject> mergeToPC);
        [MethodImpl(MethodImplOptions.NoInlining)] Func<KeyValuePair<string, JObject>, bool> PruningPredicate(IDictionary<string, JObject> other);
        [MethodImpl(MethodImplOptions.NoInlining)] Task ResolveConflicts(IAudCalDatabaseComm pc, IAudCalDatabaseComm other, string tableName, IList<string> uniqueColumns);
        [MethodImpl(MethodImplOptions.NoInlining)] Task<MethodResponse<int>> SendUpdates(IAudCalDatabaseComm dest, string table, IEnumerable<JToken> changes);
        /// <summary>
        /// Unlike SendUpdates, which returns one int, this returns the copied and updated counts
        /// separately; metrics is optional and defaults to null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] Task<MethodResponse<(int numCopied, int numUpdated)>> SendUpdatesInBulk(IAudCalDatabaseComm dest, string table, IEnumerable<JToken> toCopy, IEnumerable<JToken> toUpdate, AudCalSyncMetrics metrics = null);
        [MethodImpl(MethodImplOptions.NoInlining)] Task<bool> UpdateReferences(IAudCalDatabaseComm dest, IEnumerable<string> tables, string referencedTable, string name, string oldId, JObject newItem);
        [MethodImpl(MethodImplOptions.NoInlining)] Task UpdateSyncHistory(IAudCalDatabaseComm dest, string foreignId, int? lastSync, int timeStamp);
    }
}
