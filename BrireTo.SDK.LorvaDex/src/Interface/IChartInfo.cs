using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Settings of one chart, kept as the JSON object the chart view reads and writes.
    /// </summary>
    public interface IChartInfo
    {
        JObject ChartData { get; set; }
    }
}
