using System.Text;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.ObviRa.Utilities
{
    /// <summary>
    /// Conversions of the replies a connection returns.
    /// </summary>
    public static class ResponseExtensions
    {
        /// <summary>
        /// The reply as a JSON response: a JSON response as it is, else a new one with the reply's
        /// data and state, its JSON parsed from the data when <paramref name="parseJson"/> is set
        /// (null when the data is not JSON).
        /// </summary>
        public static JsonResponse ToJsonResponse(this IRawResponse raw, bool parseJson = true)
        {
            if (raw == null)
                return null;
            if (raw is JsonResponse json)
                return json;

            var response = new JsonResponse
            {
                Data = raw.Data,
                Success = raw.Success,
                Error = raw.Error,
                ErrorMsg = raw.ErrorMsg,
                ResponseContent = raw.ResponseContent
            };
            if (parseJson)
                response.Json = ParseJson(raw.Data);
            return response;
        }

        /// <summary>
        /// The UTF-8 text of <paramref name="data"/> parsed as JSON, or null when it is empty or not
        /// JSON.
        /// </summary>
        public static JToken ParseJson(byte[] data)
        {
            if (data == null || data.Length == 0)
                return null;

            try
            {
                return JToken.Parse(Encoding.UTF8.GetString(data));
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
