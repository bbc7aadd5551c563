namespace BrireTo.SDK.LorvaDex.Extensions {
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Reading the replies of a block-wise device file transfer: a JSON object whose numbered
    /// entries hold the blocks (base64), with a "position" entry giving where the device is in the
    /// file (0 or less once it has nothing more to send), or a "status" entry alone.
    /// </summary>
    public static class JsonBlockExtensions {
        private const string PositionKey = "position";
        private const string StatusKey = "status";

        public static bool TryParseAsJson(this string text, out JObject json) {
            json = null;
            if (string.IsNullOrWhiteSpace(text)) {
                return false;
            }
            try {
                json = JObject.Parse(text);
                return true;
            }
            catch (JsonReaderException) {
                return false;
            }
        }

        /// <summary>
        /// The position entry, or null where the reply has none.
        /// </summary>
        public static JProperty Position(this JObject json) {
            return json.Property(PositionKey, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A copy of the reply without its position entry.
        /// </summary>
        public static JObject RemovePosition(this JObject json) {
            var copy = (JObject)json.DeepClone();
            copy.Property(PositionKey, StringComparison.OrdinalIgnoreCase)?.Remove();
            return copy;
        }

        /// <summary>
        /// Whether the reply is a status for the query rather than data.
        /// </summary>
        public static bool TryMatchStatus(this JObject json, string query, out JToken status) {
            status = json.GetValue(StatusKey, StringComparison.OrdinalIgnoreCase);
            return status != null;
        }

        /// <summary>
        /// The bytes of one block: base64 text, or an array of byte values.
        /// </summary>
        public static byte[] MapToBytes(this JToken block) {
            if (block.Type == JTokenType.Array) {
                return block.Select(b => (byte)b).ToArray();
            }
            return Convert.FromBase64String((string)block ?? string.Empty);
        }

        /// <summary>
        /// The block number of a numbered entry.
        /// </summary>
        public static int Index(this KeyValuePair<string, JToken> entry) {
            return int.Parse(entry.Key);
        }

        /// <summary>
        /// True when the numbered entries run from 0 without a gap and stay within width blocks;
        /// otherwise marker is the first entry out of place.
        /// </summary>
        public static bool CheckPositionMarker(this JObject json, long width, out JProperty marker) {
            marker = null;
            var expected = 0;
            foreach (var property in json.Properties().Where(p => int.TryParse(p.Name, out _)).OrderBy(p => int.Parse(p.Name))) {
                if (int.Parse(property.Name) != expected || expected >= width) {
                    marker = property;
                    return false;
                }
                expected++;
            }
            return true;
        }

        public static string DescribePositionMarker(this JProperty marker) {
            return $"block {marker.Name} out of place";
        }
    }
}
