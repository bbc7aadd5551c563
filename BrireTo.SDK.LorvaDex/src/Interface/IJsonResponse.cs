using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// A query response whose payload was parsed as JSON.
    /// </summary>
    public interface IJsonResponse : IRawResponse
    {
        JToken Json { get; set; }
    }
}
