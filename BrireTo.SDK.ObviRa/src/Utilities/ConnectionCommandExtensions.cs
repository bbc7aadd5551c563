using System.Collections.Generic;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;

namespace BrireTo.SDK.ObviRa.Utilities
{
    /// <summary>
    /// Meter functions sent straight over a connection.
    /// </summary>
    public static class ConnectionCommandExtensions
    {
        /// <summary>
        /// Starts the meter's magnetic sensor scan in the given mode for the agency's rules.
        /// </summary>
        public static Task<IRawResponse> StartMagneticScanAsync(this ILDConnection conn, Advanced.MeterMagnetScan scan, Agency agency)
        {
            var query = new Command(CommConstants.SDK_CALL + "/StartMagneticScan", new Dictionary<string, object>
            {
                ["mode"] = scan.ToString(),
                ["agency"] = agency.ToString()
            }).Query;
            return conn.GetExAsync(query, CommConstants.DEFAULT_TIMEOUT_MS, CommConstants.DEFAULT_RETRIES);
        }
    }
}
