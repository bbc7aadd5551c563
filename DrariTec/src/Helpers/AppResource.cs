using System;
using System.Collections.Generic;
using System.Linq;

namespace DrariTec
{
    /// <summary>
    /// The interface languages the app offers, by language code, with their names.
    /// </summary>
    public class StringResourceLanguageMap
    {
        private readonly Dictionary<string, string> _names = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string this[string code]
        {
            get => _names.TryGetValue(code, out var name) ? name : null;
            set => _names[code] = value;
        }

        /// <summary>
        /// The language codes, in the order of their names.
        /// </summary>
        public List<string> GetOrderedLangList()
        {
            return _names.OrderBy(n => n.Value, StringComparer.CurrentCulture).Select(n => n.Key).ToList();
        }
    }

    /// <summary>
    /// The language the app's strings are shown in.
    /// </summary>
    public static class AppResource
    {
        private const string Fallback = "en";
        private static List<string> s_languages = new List<string> { Fallback };
        private static string s_localLanguage = Fallback;

        public static IReadOnlyList<string> Languages => s_languages;

        public static void SetLanguageList(IEnumerable<string> codes)
        {
            s_languages = codes.ToList();
        }

        /// <summary>
        /// A language the app does not offer falls back to English; a regional code ("de-AT")
        /// counts as its language ("de").
        /// </summary>
        public static string LocalLanguage
        {
            get => s_localLanguage;
            set
            {
                var code = (value ?? string.Empty).Split('-', '_')[0];
                s_localLanguage = s_languages.FirstOrDefault(l => string.Equals(l, code, StringComparison.OrdinalIgnoreCase)) ?? Fallback;
            }
        }
    }
}
