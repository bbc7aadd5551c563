namespace BrireTo.SDK.LorvaDex.Utilities
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using Core;
    using Interface;
    using Newtonsoft.Json;

    /// <summary>
    /// Controls all language lookup functions
    /// </summary>
    /// <seealso cref="System.Object"/>
    public class Localizer
    {
        /// <summary>
        /// The language map
        /// </summary>
        private Dictionary<string, LanguageMapEntry> _languageMap = null;

        /// <summary>
        /// The data store provider
        /// </summary>
        private readonly IDataStoreProvider _dataStoreProvider;

        /// <summary>
        /// The initialization task
        /// </summary>
        private Task _initialized;

        /// <summary>
        /// Gets the initialized.
        /// </summary>
        /// <value>
        /// The initialized.
        /// </value>
        public Task Initialized { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Localizer" /> class.
        /// </summary>
        /// <param name="dataStoreProvider">The data store provider.</param>
        public Localizer(IDataStoreProvider dataStoreProvider)
        {
            s_current = this;
        }

        /// <summary>
        /// The localizer in use: the one created last.
        /// </summary>
        private static Localizer s_current;

        /// <summary>
        /// The text in the current UI language where the language map holds it, else the text as
        /// given.
        /// </summary>
        public static string Localize(string text)
        {
            var map = s_current?._languageMap;
            if (text == null || map == null)
            {
                return text;
            }
            var lang = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            return map.TryGetValue(lang, out var entry) && entry?.Translations != null && entry.Translations.TryGetValue(text, out var translated)
                ? translated
                : text;
        }

        /// <summary>
        /// Parses the local file.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <param name="lang">The language.</param>
        private void ParseLocalFile(IDataStore file, string lang)
        {
        }
    }
}
