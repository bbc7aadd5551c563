using System.Diagnostics;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.BraviRa.Utilities
{
    /// <summary>
    /// Tells failure answers from good ones.
    /// </summary>
    public static class MessageChecker
    {
        /// <summary>
        /// True when <paramref name="message"/> reports a failure: an "error" field, a
        /// "success" of false or a non-zero "status" (directly or as "status.code").
        /// <paramref name="failResponse"/> is the part that describes the failure (the "error"
        /// object when there is one, else the message). With <paramref name="logIt"/> the failure
        /// is traced with <paramref name="errorMsg"/>.
        /// </summary>
        public static bool IsFailResponse(out JObject failResponse, JObject message, string errorMsg, bool logIt = true)
        {
            failResponse = null;
            if (message == null)
            {
                return false;
            }
            bool failed = false;
            JToken error = message["error"];
            if (error != null && error.Type != JTokenType.Null && !(error.Type == JTokenType.Boolean && !error.Value<bool>()))
            {
                failed = true;
                failResponse = error as JObject ?? message;
            }
            JToken success = message["success"];
            if (!failed && success != null && success.Type == JTokenType.Boolean && !success.Value<bool>())
            {
                failed = true;
                failResponse = message;
            }
            JToken status = message["status"];
            JToken code = status is JObject statusObject ? statusObject["code"] : status;
            if (!failed && code != null && code.Type == JTokenType.Integer && code.Value<int>() != 0 && code.Value<int>() != 200)
            {
                failed = true;
                failResponse = message;
            }
            if (failed && logIt)
            {
                Trace.TraceWarning("Fail response: {0} {1}", errorMsg, message.ToString(Newtonsoft.Json.Formatting.None));
            }
            return failed;
        }
    }
}
