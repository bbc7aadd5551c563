using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.BraviRa.Utilities
{
    /// <summary>
    /// A request to a meter, sent through its daemon as one JSON message: the command number and,
    /// for endpoint commands, the endpoint, parameter, length and base64 data; other commands carry
    /// their arguments in <see cref="Request"/>.
    /// </summary>
    public class JsonRequest
    {
        public int Command { get; set; }

        /// <summary>
        /// Endpoint of the meter the command addresses.
        /// </summary>
        public int Endpoint { get; set; }

        /// <summary>
        /// Parameter number or memory location the command addresses.
        /// </summary>
        public int Param { get; set; }

        /// <summary>
        /// Number of bytes the command reads or writes.
        /// </summary>
        public int Length { get; set; }

        /// <summary>
        /// Bytes to write, base64 encoded.
        /// </summary>
        public string Data { get; set; }

        /// <summary>
        /// Arguments of the command, written as a JSON object.
        /// </summary>
        public object Request { get; set; }

        /// <summary>
        /// The message sent to the daemon.
        /// </summary>
        public virtual JObject ToJObject()
        {
            var message = new JObject
            {
                { "command", Command },
                { "endpoint", Endpoint },
                { "param", Param },
                { "length", Length }
            };
            if (Data != null)
            {
                message["data"] = Data;
            }
            if (Request != null)
            {
                message["request"] = Request as JToken ?? JToken.FromObject(Request);
            }
            return message;
        }
    }
}
