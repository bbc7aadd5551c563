using System.Collections.Generic;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// One end of an audit/calibration database sync: the meter and its identity.
    /// </summary>
    public interface IAudCalDatabaseComm
    {
        IMeterModel Meter { get; }
        string SerialNumber { get; }
        string HldVersion { get; }
        string ModelKey { get; }
        MeterType MeterType { get; }

        /// <summary>
        /// True when this end is the PC's calibration database rather than a meter's.
        /// </summary>
        bool IsPc { get; }

        /// <summary>
        /// Runs a query on this end's database. Values go in <paramref name="parameters"/>, named
        /// as in the SQL text (@name), never inside the text. On success Json holds the rows as an
        /// array of objects, one property per column.
        /// </summary>
        Task<JsonResponse> QueryAsync(string sql, IDictionary<string, object> parameters = null);

        /// <summary>
        /// Sends a change set to this end's database. <paramref name="table"/> names the table the
        /// changes apply to; <paramref name="body"/> is a JSON object {"table": ..., "changes": [...]},
        /// each change either {"op": "copy", "row": {...}}, which inserts the row, or
        /// {"op": "update", "key": {column: value, ...}, "row": {...}}, which writes the row's
        /// columns into the rows matching every key column. On success Json holds the number of rows
        /// written.
        /// </summary>
        Task<JsonResponse> SendChangesAsync(string table, string body);
    }
}
