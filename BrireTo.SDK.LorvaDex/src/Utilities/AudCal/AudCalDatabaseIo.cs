using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.LorvaDex.Utilities.AudCal
{
    public class AudCalDatabaseIo : IAudCalDatabaseIo
    {
        #region consts

        /// <summary>
        /// Most changes GenerateJson puts in one request body.
        /// </summary>
        private const int MaxChangesPerRequest = 100;

        /// <summary>
        /// Every synced table keeps its row id here; rows are matched across both ends by it.
        /// </summary>
        private const string IdColumn = "Id";

        /// <summary>
        /// Each end records, per other end (by serial number), the time of their last sync.
        /// </summary>
        private const string SyncHistoryTable = "SyncHistory";
        private const string ForeignIdColumn = "ForeignId";
        private const string LastSyncColumn = "LastSync";

        private const string OpCopy = "copy";
        private const string OpUpdate = "update";

        /// <summary>
        /// Table and column names go into SQL text, so only plain identifiers are accepted.
        /// </summary>
        private static readonly Regex s_identifier = new Regex("^[A-Za-z_][A-Za-z0-9_]*$");

        #endregion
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
            _log = (logProvider ?? throw new ArgumentNullException(nameof(logProvider))).CreateLog(nameof(AudCalDatabaseIo));
        }

        #endregion

        #region 'small' functions

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dictionary<string, JObject> ConvertToDictionary(JArray results, string tableName)
        {
            var entries = new Dictionary<string, JObject>();
            if (results == null)
            {
                return entries;
            }
            foreach (var item in results.OfType<JObject>())
            {
                var key = GetKeyForTable(tableName, item);
                if (entries.ContainsKey(key))
                {
                    _log.LogError($"{tableName}: more than one entry with key {key}, keeping the first");
                    continue;
                }
                entries.Add(key, item);
            }
            return entries;
        }

        /// <summary>
        /// The key is the table name and the row id. A row without an id is keyed by all its
        /// columns, sorted by name, so it matches only an identical row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetKeyForTable(string tableName, JObject item)
        {
            var id = IdOf(item);
            if (id != null)
            {
                return $"{tableName}/{id}";
            }
            var columns = item.Properties()
                .OrderBy(p => p.Name, StringComparer.OrdinalIgnoreCase)
                .Select(p => $"{p.Name}={p.Value.ToString(Formatting.None)}");
            return $"{tableName}/{string.Join("|", columns)}";
        }

        /// <summary>
        /// True for an entry that <paramref name="other"/> already holds under the same key with
        /// the same content: it need not be sent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Func<KeyValuePair<string, JObject>, bool> PruningPredicate(IDictionary<string, JObject> other)
        {
            return entry => other != null
                && other.TryGetValue(entry.Key, out var match)
                && JToken.DeepEquals(entry.Value, match);
        }

        /// <summary>
        /// Takes up to MaxChangesPerRequest changes from <paramref name="input"/> (each
        /// {"op": "copy", "row": {...}} or {"op": "update", "key": {...}, "row": {...}}) into one
        /// body for IAudCalDatabaseComm.SendChangesAsync. Returns false once the input is used up
        /// and nothing was taken, so callers loop until it does.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GenerateJson(string table, IEnumerator<JToken> input, out int copyCounter, out int updateCounter, out string body)
        {
            copyCounter = 0;
            updateCounter = 0;
            var changes = new JArray();
            while (changes.Count < MaxChangesPerRequest && input.MoveNext())
            {
                var change = input.Current as JObject;
                var op = (change?["op"] as JValue)?.Value as string;
                if (op == OpCopy && change["row"] is JObject)
                {
                    copyCounter++;
                }
                else if (op == OpUpdate && change["row"] is JObject && change["key"] is JObject key && key.HasValues)
                {
                    updateCounter++;
                }
                else
                {
                    _log.LogError($"{table}: skipping malformed change {input.Current?.ToString(Formatting.None)}");
                    continue;
                }
                changes.Add(change);
            }
            body = new JObject
            {
                ["table"] = table,
                ["changes"] = changes
            }.ToString(Formatting.None);
            return changes.Count > 0;
        }

        /// <summary>
        /// <paramref name="where"/> is SQL put after WHERE as it is; it must not carry values taken
        /// from outside.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<MethodResponse<JArray>> GetEntries(IAudCalDatabaseComm src, string tableName, string where = null)
        {
            if (!IsIdentifier(tableName))
            {
                return new MethodResponse<JArray>(AudCalErrorCode.Error, $"Invalid table name '{tableName}'");
            }
            var sql = $"SELECT * FROM {tableName}";
            if (!string.IsNullOrWhiteSpace(where))
            {
                sql += $" WHERE {where}";
            }
            var (rows, error) = await QueryRows(src, sql, null).ConfigureAwait(false);
            return rows != null
                ? new MethodResponse<JArray>(AudCalErrorCode.Success, string.Empty, rows)
                : new MethodResponse<JArray>(AudCalErrorCode.Error, error);
        }

        /// <summary>
        /// Each time is the latest LastSync the end holds for the other end's serial number, 0 when
        /// it holds none (never synced, or the history could not be read).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<(int pcSyncTime, int dataSyncTime)> GetLastSyncTimes(IAudCalDatabaseComm pc, IAudCalDatabaseComm other)
        {
            var pcSyncTime = await ReadLastSync(pc, other.SerialNumber).ConfigureAwait(false);
            var dataSyncTime = await ReadLastSync(other, pc.SerialNumber).ConfigureAwait(false);
            return (pcSyncTime, dataSyncTime);
        }

        /// <summary>
        /// Sends the changes (see GenerateJson for their form) to the table <paramref name="table"/>,
        /// in as many requests as needed. Data is the number of rows the destination wrote.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<MethodResponse<int>> SendUpdates(IAudCalDatabaseComm dest, string table, IEnumerable<JToken> changes)
        {
            var result = await SendChanges(dest, table, changes ?? Enumerable.Empty<JToken>()).ConfigureAwait(false);
            return result.ok
                ? new MethodResponse<int>(AudCalErrorCode.Success, string.Empty, result.written)
                : new MethodResponse<int>(AudCalErrorCode.Error, result.error, result.written);
        }

        /// <summary>
        /// Records on <paramref name="dest"/> that it synced with <paramref name="foreignId"/> at
        /// <paramref name="timeStamp"/>: a new history row when no earlier sync is known, otherwise
        /// the existing row is updated.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task UpdateSyncHistory(IAudCalDatabaseComm dest, string foreignId, int? lastSync, int timeStamp)
        {
            var row = new JObject
            {
                [ForeignIdColumn] = foreignId,
                [LastSyncColumn] = timeStamp
            };
            var change = lastSync == null
                ? CopyChange(row)
                : new JObject
                {
                    ["op"] = OpUpdate,
                    ["key"] = new JObject { [ForeignIdColumn] = foreignId },
                    ["row"] = row
                };
            var result = await SendChanges(dest, SyncHistoryTable, new[] { change }).ConfigureAwait(false);
            if (!result.ok)
            {
                _log.LogError($"Sync history of {dest.SerialNumber} for {foreignId} ({lastSync?.ToString(CultureInfo.InvariantCulture) ?? "none"} -> {timeStamp}) not written: {result.error}");
            }
        }

        #endregion

        #region 'big' functions

        /// <summary>
        /// Finds entries of <paramref name="tableName"/> that both ends hold (equal in every
        /// unique column) under different ids, and gives the other end's entry the PC's id, moving
        /// the other end's references along with it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task ResolveConflicts(IAudCalDatabaseComm pc, IAudCalDatabaseComm other, string tableName, IList<string> uniqueColumns)
        {
            if (!IsIdentifier(tableName) || uniqueColumns == null || uniqueColumns.Count == 0 || !uniqueColumns.All(IsIdentifier))
            {
                _log.LogError($"ResolveConflicts: invalid table '{tableName}' or unique columns");
                return;
            }
            var select = $"SELECT * FROM {tableName}";
            var (pcRows, pcError) = await QueryRows(pc, select, null).ConfigureAwait(false);
            var (otherRows, otherError) = await QueryRows(other, select, null).ConfigureAwait(false);
            if (pcRows == null || otherRows == null)
            {
                _log.LogError($"{tableName}: conflicts not resolved: {pcError ?? otherError}");
                return;
            }

            var pcByUnique = pcRows.OfType<JObject>()
                .Select(row => (key: UniqueKey(row, uniqueColumns), row))
                .Where(entry => entry.key != null)
                .GroupBy(entry => entry.key)
                .ToDictionary(group => group.Key, group => group.First().row);
            var referenceColumn = ReferenceColumn(tableName);
            IList<string> referencingTables = null;

            foreach (var otherRow in otherRows.OfType<JObject>())
            {
                var key = UniqueKey(otherRow, uniqueColumns);
                if (key == null || !pcByUnique.TryGetValue(key, out var pcRow))
                {
                    continue;
                }
                var oldId = IdOf(otherRow);
                var newId = IdOf(pcRow);
                if (oldId == null || newId == null || oldId == newId)
                {
                    continue;
                }
                referencingTables ??= await FindReferencingTables(other, referenceColumn).ConfigureAwait(false);
                _log.LogInfo($"{tableName}: entry {oldId} on {other.SerialNumber} is entry {newId} on the PC, taking the PC's id");
                if (!await UpdateReferences(other, referencingTables, tableName, referenceColumn, oldId, pcRow).ConfigureAwait(false))
                {
                    _log.LogError($"{tableName}: entry {oldId} on {other.SerialNumber} not fully moved to {newId}");
                }
            }
        }

        /// <summary>
        /// Sends <paramref name="toCopy"/> as new rows and <paramref name="toUpdate"/> as updates of
        /// the rows with the same id. The metrics get this call's counts, on the PC's side or the
        /// other side's as <paramref name="dest"/> is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<MethodResponse<(int numCopied, int numUpdated)>> SendUpdatesInBulk(IAudCalDatabaseComm dest, string table, IEnumerable<JToken> toCopy, IEnumerable<JToken> toUpdate, AudCalSyncMetrics metrics = null)
        {
            var changes = (toCopy ?? Enumerable.Empty<JToken>()).Select(CopyChange)
                .Concat((toUpdate ?? Enumerable.Empty<JToken>()).Select(UpdateChange))
                .Where(change => change != null);
            var result = await SendChanges(dest, table, changes).ConfigureAwait(false);
            if (metrics != null)
            {
                if (dest.IsPc)
                {
                    metrics.AddedOnPC = result.copied;
                    metrics.UpdatedOnPC = result.updated;
                }
                else
                {
                    metrics.AddedOnOther = result.copied;
                    metrics.UpdatedOnOther = result.updated;
                }
            }
            var counts = (result.copied, result.updated);
            return result.ok
                ? new MethodResponse<(int numCopied, int numUpdated)>(AudCalErrorCode.Success, string.Empty, counts)
                : new MethodResponse<(int numCopied, int numUpdated)>(AudCalErrorCode.Error, result.error, counts);
        }

        /// <summary>
        /// On <paramref name="dest"/>, gives the <paramref name="referencedTable"/> entry with id
        /// <paramref name="oldId"/> the values of <paramref name="newItem"/> (its id included),
        /// then points column <paramref name="name"/> of every row in <paramref name="tables"/>
        /// that held <paramref name="oldId"/> at the new id. True when every step succeeded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<bool> UpdateReferences(IAudCalDatabaseComm dest, IEnumerable<string> tables, string referencedTable, string name, string oldId, JObject newItem)
        {
            var newId = newItem?.GetValue(IdColumn, StringComparison.OrdinalIgnoreCase);
            if (!IsIdentifier(referencedTable) || !IsIdentifier(name) || oldId == null || newId == null || newId.Type == JTokenType.Null)
            {
                _log.LogError($"UpdateReferences: invalid table '{referencedTable}', column '{name}' or ids");
                return false;
            }

            var entryChange = new JObject
            {
                ["op"] = OpUpdate,
                ["key"] = new JObject { [IdColumn] = oldId },
                ["row"] = newItem
            };
            var ok = (await SendChanges(dest, referencedTable, new[] { entryChange }).ConfigureAwait(false)).ok;

            foreach (var table in tables ?? Enumerable.Empty<string>())
            {
                var referenceChange = new JObject
                {
                    ["op"] = OpUpdate,
                    ["key"] = new JObject { [name] = oldId },
                    ["row"] = new JObject { [name] = newId.DeepClone() }
                };
                var result = await SendChanges(dest, table, new[] { referenceChange }).ConfigureAwait(false);
                ok &= result.ok;
            }
            return ok;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PruneChanges(Dictionary<string, JObject> mergeToOther, IDictionary<string, JObject> mergeToPC)
        {
        }


        #endregion

        #region helpers

        private static bool IsIdentifier(string name)
        {
            return name != null && s_identifier.IsMatch(name);
        }

        /// <summary>
        /// The row's id as text, or null when it has none.
        /// </summary>
        private static string IdOf(JObject item)
        {
            var id = item?.GetValue(IdColumn, StringComparison.OrdinalIgnoreCase);
            if (id == null || id.Type == JTokenType.Null)
            {
                return null;
            }
            return id is JValue value ? Convert.ToString(value.Value, CultureInfo.InvariantCulture) : id.ToString(Formatting.None);
        }

        /// <summary>
        /// The row's values in the unique columns, or null when one of them is missing.
        /// </summary>
        private static string UniqueKey(JObject row, IEnumerable<string> uniqueColumns)
        {
            var values = new List<string>();
            foreach (var column in uniqueColumns)
            {
                var value = row.GetValue(column, StringComparison.OrdinalIgnoreCase);
                if (value == null || value.Type == JTokenType.Null)
                {
                    return null;
                }
                values.Add(value.ToString(Formatting.None));
            }
            return string.Join("\u001f", values);
        }

        /// <summary>
        /// Column that holds a reference to a row of <paramref name="tableName"/> in other tables:
        /// the table name in the singular followed by Id (Models: ModelId).
        /// </summary>
        private static string ReferenceColumn(string tableName)
        {
            var singular = tableName.EndsWith("s", StringComparison.OrdinalIgnoreCase) ? tableName.Substring(0, tableName.Length - 1) : tableName;
            return singular + IdColumn;
        }

        private JObject CopyChange(JToken row)
        {
            if (row is JObject)
            {
                return new JObject
                {
                    ["op"] = OpCopy,
                    ["row"] = row
                };
            }
            _log.LogError($"Not a row, not copied: {row?.ToString(Formatting.None)}");
            return null;
        }

        private JObject UpdateChange(JToken row)
        {
            var id = (row as JObject)?.GetValue(IdColumn, StringComparison.OrdinalIgnoreCase);
            if (id != null && id.Type != JTokenType.Null)
            {
                return new JObject
                {
                    ["op"] = OpUpdate,
                    ["key"] = new JObject { [IdColumn] = id.DeepClone() },
                    ["row"] = row
                };
            }
            _log.LogError($"Row without {IdColumn}, not updated: {row?.ToString(Formatting.None)}");
            return null;
        }

        /// <summary>
        /// Runs a query on <paramref name="src"/>; the rows, or null and the reason.
        /// </summary>
        private async Task<(JArray rows, string error)> QueryRows(IAudCalDatabaseComm src, string sql, IDictionary<string, object> parameters)
        {
            JsonResponse response;
            try
            {
                response = await src.QueryAsync(sql, parameters).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                return (null, ex.Message);
            }
            using (response)
            {
                if (response == null || !response.Success)
                {
                    var error = response?.ErrorMsg ?? "no response";
                    _log.LogError($"Query on {src.SerialNumber} failed: {error}");
                    return (null, error);
                }
                switch (response.Json)
                {
                    case null:
                        return (new JArray(), null);
                    case JArray rows:
                        return (rows, null);
                    default:
                        _log.LogError($"Query on {src.SerialNumber} returned no row list: {response.Json.ToString(Formatting.None)}");
                        return (null, "Reply is not a list of rows");
                }
            }
        }

        private async Task<int> ReadLastSync(IAudCalDatabaseComm src, string foreignId)
        {
            var sql = $"SELECT {LastSyncColumn} FROM {SyncHistoryTable} WHERE {ForeignIdColumn} = @foreignId";
            var parameters = new Dictionary<string, object> { ["@foreignId"] = foreignId };
            var (rows, error) = await QueryRows(src, sql, parameters).ConfigureAwait(false);
            if (rows == null)
            {
                return 0;
            }
            return rows.OfType<JObject>()
                .Select(row => row.GetValue(LastSyncColumn, StringComparison.OrdinalIgnoreCase))
                .Where(time => time != null && time.Type == JTokenType.Integer)
                .Select(time => (int)time)
                .DefaultIfEmpty(0)
                .Max();
        }

        /// <summary>
        /// Names of the tables on <paramref name="dest"/> that have a column
        /// <paramref name="column"/>, read from the database's schema.
        /// </summary>
        private async Task<IList<string>> FindReferencingTables(IAudCalDatabaseComm dest, string column)
        {
            const string sql = "SELECT m.name AS name FROM sqlite_master AS m JOIN pragma_table_info(m.name) AS p "
                + "WHERE m.type = 'table' AND p.name = @column COLLATE NOCASE";
            var parameters = new Dictionary<string, object> { ["@column"] = column };
            var (rows, error) = await QueryRows(dest, sql, parameters).ConfigureAwait(false);
            if (rows == null)
            {
                return new List<string>();
            }
            return rows.OfType<JObject>()
                .Select(row => (row.GetValue("name", StringComparison.OrdinalIgnoreCase) as JValue)?.Value as string)
                .Where(IsIdentifier)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Sends the changes to <paramref name="table"/> on <paramref name="dest"/>, one
        /// GenerateJson body at a time, and stops at the first failed request.
        /// </summary>
        private async Task<(bool ok, int copied, int updated, int written, string error)> SendChanges(IAudCalDatabaseComm dest, string table, IEnumerable<JToken> changes)
        {
            if (!IsIdentifier(table))
            {
                _log.LogError($"Invalid table name '{table}', nothing sent");
                return (false, 0, 0, 0, $"Invalid table name '{table}'");
            }
            int copied = 0, updated = 0, written = 0;
            using (var input = changes.GetEnumerator())
            {
                while (GenerateJson(table, input, out var copyCount, out var updateCount, out var body))
                {
                    JsonResponse response;
                    try
                    {
                        response = await dest.SendChangesAsync(table, body).ConfigureAwait(false);
                    }
                    catch (Exception ex)
                    {
                        _log.Error(ex);
                        return (false, copied, updated, written, ex.Message);
                    }
                    using (response)
                    {
                        if (response == null || !response.Success)
                        {
                            var error = response?.ErrorMsg ?? "no response";
                            _log.LogError($"{table}: changes not written on {dest.SerialNumber}: {error}");
                            return (false, copied, updated, written, error);
                        }
                        copied += copyCount;
                        updated += updateCount;
                        written += response.Json != null && response.Json.Type == JTokenType.Integer
                            ? (int)response.Json
                            : copyCount + updateCount;
                    }
                }
            }
            return (true, copied, updated, written, null);
        }

        #endregion
    }
}
