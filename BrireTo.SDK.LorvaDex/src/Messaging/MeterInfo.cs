using System;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.LorvaDex.Messaging
{
    /// <summary>
    /// The info object a connection server sends for a meter, read field by field.
    /// </summary>
    public class MeterInfo
    {
        private readonly JObject _fields;

        public MeterInfo(JObject fields)
        {
            _fields = fields ?? new JObject();
        }

        /// <summary>
        /// The field's value, or the default of <typeparamref name="T"/> when the meter did not
        /// send it or it does not convert.
        /// </summary>
        public T GetFieldValue<T>(FieldTag tag)
        {
            JToken token = _fields[tag.ToString()];
            if (token == null || token.Type == JTokenType.Null)
            {
                return default(T);
            }
            try
            {
                return token.ToObject<T>();
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is Newtonsoft.Json.JsonException || ex is OverflowException)
            {
                return default(T);
            }
        }

        /// <summary>
        /// Takes the fields of <paramref name="other"/>; fields it does not send keep their values.
        /// </summary>
        public void Update(MeterInfo other)
        {
            if (other == null)
            {
                return;
            }
            _fields.Merge(other._fields, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace, MergeNullValueHandling = MergeNullValueHandling.Ignore });
        }

        public JObject ToJObject() => (JObject)_fields.DeepClone();
    }
}
