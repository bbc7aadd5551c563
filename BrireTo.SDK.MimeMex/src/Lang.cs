using System.Collections.Generic;

namespace BrireTo.SDK.MimeMex
{
    /// <summary>
    /// Provides internationalization support using .resx resources.
    /// </summary>
    public class Lang
    {
        /// <summary>
        /// Only read here; Resources returns whatever this holds, which is null until it is
        /// assigned.
        /// </summary>
        private ResourceProxy _resource;
        private static string s_language;

        /// <summary>
        /// The language to be used. i.e. en-ie, en-us, en, fr, etc.
        /// </summary>
        public static string Language
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { s_language = value; System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(s_language); }
        }

        static readonly Dictionary<string, string> s_languages;
        public static Dictionary<string, string> Languages
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // The list is re-parsed on every read, and callers receive the shared dictionary
                // itself, so changes they make are visible to everyone.
                ParseSupportedLangs();
                return s_languages;
            }
        }

        /// <summary>
        /// Parse and load the list of supported languages.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ParseSupportedLangs()
        {
        }

        public ResourceProxy Resources
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _resource; }
        }
    }
}
