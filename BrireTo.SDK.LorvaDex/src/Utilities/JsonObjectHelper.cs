using Newtonsoft.Json;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    /// <summary>
    /// Reads objects from JSON text.
    /// </summary>
    public class JsonObjectHelper
    {
        public T DeserializeJsonFromString<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
