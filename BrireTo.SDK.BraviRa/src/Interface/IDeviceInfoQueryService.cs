using System.Collections.Generic;
using System.Threading.Tasks;
using BrireTo.SDK.BraviRa.Utilities;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Legacy;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.BraviRa.Interface
{
    /// <summary>
    /// Asks meters over HTTP what they are.
    /// </summary>
    public interface IDeviceInfoQueryService
    {
        /// <summary>
        /// Round-trip times of the last queries, by command.
        /// </summary>
        Dictionary<string, long> RoundTripMilliseconds { get; }

        Task<JObject> GetBuildInfo(bool secure, string endpoint, bool calcRoundTripTime);

        Task<MeterType> GetTypeByProduct(bool secure, string endpoint);

        Task<MeterType> GetMeterType(bool secure, string endpoint);

        Task<JObject> GetProperty(bool secure, string endpoint, PropertyType type, bool calcRoundTripTime);

        Task<JObject> GetState(bool secure, string endpoint, long milliseconds);

        /// <summary>
        /// Resolves the host names of <paramref name="entries"/> and pings them, trying each up to
        /// <paramref name="retestCount"/> times.
        /// </summary>
        Task PerformResolutionQueryAsync(List<KnownMeterEntry> entries, int retestCount);

        /// <summary>
        /// Queries the state of every meter registered with the service.
        /// </summary>
        Task ConductQueryAsync();
    }
}
