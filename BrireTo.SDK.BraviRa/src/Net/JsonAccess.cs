using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.BraviRa.Net
{
    /// <summary>
    /// Reads JSON received from a server or kept in a resource file. A server answer may wrap its
    /// payload as {"status": ..., "data": ...}, with the data as an object or as JSON text; the
    /// payload is what is read.
    /// </summary>
    public class JsonAccess
    {
        public enum Store
        {
            /// <summary>
            /// The body of a server answer.
            /// </summary>
            Response,

            /// <summary>
            /// The content of a resource file.
            /// </summary>
            Resource
        }

        private readonly JToken _root;

        public JsonAccess(Store store, string json)
        {
            JToken root = null;
            if (!string.IsNullOrWhiteSpace(json))
            {
                try
                {
                    root = JToken.Parse(json);
                }
                catch (JsonException)
                {
                    root = null;
                }
            }
            if (store == Store.Response && root is JObject envelope && envelope["data"] != null && envelope["status"] != null)
            {
                JToken data = envelope["data"];
                if (data.Type == JTokenType.String)
                {
                    try
                    {
                        data = JToken.Parse(data.Value<string>());
                    }
                    catch (JsonException)
                    {
                        // The data is plain text, kept as it is.
                    }
                }
                root = data;
            }
            _root = root;
        }

        /// <summary>
        /// The payload as a <typeparamref name="T"/>; default when there is none or it does not
        /// convert.
        /// </summary>
        public T Get<T>()
        {
            if (_root == null || _root.Type == JTokenType.Null)
            {
                return default(T);
            }
            try
            {
                return _root.ToObject<T>();
            }
            catch (JsonException)
            {
                return default(T);
            }
        }

        /// <summary>
        /// The field <paramref name="name"/> of the payload as text (an object or list as its
        /// JSON); null when there is no such field.
        /// </summary>
        public string GetString(string name)
        {
            JToken value = (_root as JObject)?[name];
            if (value == null || value.Type == JTokenType.Null)
            {
                return null;
            }
            return value.Type == JTokenType.String ? value.Value<string>() : value.ToString(Formatting.None);
        }
    }
}
