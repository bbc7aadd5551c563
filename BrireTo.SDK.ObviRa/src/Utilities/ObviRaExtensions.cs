using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.ObviRa
{
    /// <summary>
    /// Conversions the meter models use on replies and errors.
    /// </summary>
    public static class ObviRaExtensions
    {
        /// <summary>
        /// The JSON object under <paramref name="key"/> in the JSON text (the whole object when the
        /// key is empty); null when the text is not JSON or has no object there.
        /// </summary>
        public static JObject ToNetPrimitivesObject(this string json, string key)
        {
            if (string.IsNullOrWhiteSpace(json))
                return null;

            try
            {
                var root = JToken.Parse(json) as JObject;
                return string.IsNullOrEmpty(key) ? root : root?[key] as JObject;
            }
            catch (JsonException)
            {
                return null;
            }
        }

        /// <summary>
        /// The keys, in their order, that the dictionary holds.
        /// </summary>
        public static IEnumerable<TKey> IntersectKeys<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IEnumerable<TKey> keys) =>
            keys.Where(dictionary.ContainsKey);

        /// <summary>
        /// The meter error that stands for the socket error.
        /// </summary>
        public static LDError ConvertSocketExceptionToLDError(this SocketException ex)
        {
            switch (ex.SocketErrorCode)
            {
                case SocketError.TimedOut:
                    return LDError.IoErrorConnectionTimeout;
                case SocketError.ConnectionRefused:
                case SocketError.HostUnreachable:
                case SocketError.NetworkUnreachable:
                case SocketError.HostNotFound:
                case SocketError.NotConnected:
                    return LDError.IoErrorNotConnected;
                case SocketError.ConnectionReset:
                case SocketError.ConnectionAborted:
                case SocketError.Shutdown:
                    return LDError.IoErrorConnectionBroken;
                default:
                    return LDError.SBCTCPErrorSocketLost;
            }
        }
    }
}
