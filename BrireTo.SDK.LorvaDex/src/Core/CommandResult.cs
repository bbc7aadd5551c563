/*
 * Outcome of a command: success flag, JSON object, raw bytes, error code and message.
 */
namespace BrireTo.SDK.LorvaDex.Core
{
    using Newtonsoft.Json.Linq;

    public struct CommandResult
    {
        public bool success;
        public JObject jo;
        public byte[] data;
        public LDError error;
        public string errMsg;
    }
}
