using System;
using System.Collections.Generic;

namespace BrireTo.SDK.LDTranslateManagerStd.Properties
{
    /// <summary>
    /// The strings of one language by key. A key the language holds no text for reads as itself.
    /// </summary>
    public class LanguageStrings
    {
        private readonly Dictionary<string, string> _texts;

        public LanguageStrings(IDictionary<string, string> texts = null)
        {
            _texts = texts == null
                ? new Dictionary<string, string>(StringComparer.Ordinal)
                : new Dictionary<string, string>(texts, StringComparer.Ordinal);
        }

        public string this[string key]
        {
            get
            {
                if (key == null)
                {
                    throw new ArgumentNullException(nameof(key));
                }

                return _texts.TryGetValue(key, out var text) ? text : key;
            }
        }

        public bool Contains(string key)
        {
            return key != null && _texts.ContainsKey(key);
        }
    }
}
