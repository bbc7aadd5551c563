using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.BraviRa.Utilities
{
    /// <summary>
    /// The answer of a daemon to a <see cref="JsonRequest"/>.
    /// </summary>
    public class DaemonResponse
    {
        /// <summary>
        /// Milliseconds a request waits for its answer when the caller gives no time.
        /// </summary>
        public const int DefaultTimeout = 2000;

        /// <summary>
        /// The whole answer; null when none came.
        /// </summary>
        public JObject Result { get; private set; }

        /// <summary>
        /// The "response" part of the answer as JSON text (a text response as it is).
        /// </summary>
        public string Resp { get; private set; }

        /// <summary>
        /// True when the request could not be sent or the channel failed while waiting.
        /// </summary>
        public bool NetworkOpFailed { get; private set; }

        /// <summary>
        /// True when no answer came in time.
        /// </summary>
        public bool TimedOut { get; private set; }

        /// <summary>
        /// The error the daemon or the channel reported; null when there was none.
        /// </summary>
        public string Error { get; private set; }

        /// <summary>
        /// True when an answer came and reports no error.
        /// </summary>
        public bool IsGood => Result != null && !NetworkOpFailed && !TimedOut && Error == null;

        /// <summary>
        /// Reads an answer: a non-zero "status" or an "error" field marks it failed.
        /// </summary>
        public static DaemonResponse FromReply(JObject reply)
        {
            var response = new DaemonResponse { Result = reply };
            JToken payload = reply["response"];
            response.Resp = payload == null || payload.Type == JTokenType.Null ? null
                : payload.Type == JTokenType.String ? payload.Value<string>() : payload.ToString(Newtonsoft.Json.Formatting.None);
            JToken error = reply["error"];
            JToken status = reply["status"];
            if (error != null && error.Type != JTokenType.Null)
            {
                response.Error = error.Type == JTokenType.String ? error.Value<string>() : error.ToString(Newtonsoft.Json.Formatting.None);
            }
            else if (status != null && status.Type == JTokenType.Integer && status.Value<int>() != 0)
            {
                response.Error = "Status " + status.Value<int>();
            }
            return response;
        }

        public static DaemonResponse TimedOutResponse() => new DaemonResponse { TimedOut = true, Error = "No answer in time" };

        public static DaemonResponse Failed(string error) => new DaemonResponse { NetworkOpFailed = true, Error = error };
    }
}
