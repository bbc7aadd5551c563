using System;
using System.Collections.Generic;

namespace BrireTo.SDK.LDTranslateManagerStd.Properties
{
    /// <summary>
    /// A language translated files are labelled in: its token (such as "en") and its strings.
    /// </summary>
    public class TranslationLanguage
    {
        public TranslationLanguage(string token, IDictionary<string, string> texts = null)
        {
            if (string.IsNullOrEmpty(token))
            {
                throw new ArgumentNullException(nameof(token));
            }

            Token = token;
            Strings = new LanguageStrings(texts);
        }

        public string Token { get; }

        public LanguageStrings Strings { get; }
    }
}
