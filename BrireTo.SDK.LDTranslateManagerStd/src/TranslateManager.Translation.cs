using System;
using System.Collections.Generic;
using System.Linq;
using BrireTo.SDK.LDTranslateManagerStd.Properties;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Services;
using BrireTo.SDK.TelvoTec.Interface;

namespace BrireTo.SDK.LDTranslateManagerStd
{
    /// <summary>
    /// The shared manager, the language translated files are labelled in, and the translation of a
    /// file by the translator of its family.
    /// </summary>
    public partial class TranslateManager
    {
        /// <summary>
        /// Token of the English language, the language until another is made active.
        /// </summary>
        public const string English = "en";

        private static readonly Lazy<TranslateManager> s_instance =
            new Lazy<TranslateManager>(() => new TranslateManager(new TranslatorFactory()));

        private static TranslationLanguage s_activeLanguage = new TranslationLanguage(English);

        /// <summary>
        /// The manager shared by the app, translating with a TranslatorFactory.
        /// </summary>
        public static TranslateManager Instance => s_instance.Value;

        /// <summary>
        /// Token of the active language.
        /// </summary>
        public static string CurrentLanguageToken => s_activeLanguage.Token;

        /// <summary>
        /// The language translated files are labelled in; one for all managers.
        /// </summary>
        public TranslationLanguage ActiveLanguage
        {
            get => s_activeLanguage;
            set => s_activeLanguage = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Translates the file with the translator of its family and returns the reply with the
        /// records read. The translators read the whole file: propsOnly, autoMerge, overallOnly and
        /// getOptionsFromUser do not narrow what they read.
        /// </summary>
        public Tuple<ServiceReply, IList<ILDRecord>> TranslateBinaryData(TranslateType type, string fileName,
            bool propsOnly, bool autoMerge, bool overallOnly, bool getOptionsFromUser = false)
        {
            var factory = _factory ?? new TranslatorFactory();
            ILDTranslator translator;
            try
            {
                switch (type)
                {
                    case TranslateType.Hvm:
                        translator = factory.GetHvmTranslator();
                        break;
                    case TranslateType.Slm:
                        translator = factory.GetSlmTranslator(_limitFor32Bit);
                        break;
                    case TranslateType.Spartan:
                        translator = factory.GetSpartanTranslator();
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(type), type, null);
                }
            }
            catch (InvalidOperationException ex)
            {
                // the mappers the translators are built with are not registered
                return Tuple.Create(new ServiceReply(ServiceResponse.TranslationFail, ex.Message),
                    (IList<ILDRecord>)new List<ILDRecord>());
            }

            var result = translator.TranslateFileComplete(fileName);
            IList<ILDRecord> records = result.Item2?.RecordList?
                .Select(info => info.Record)
                .Where(record => record != null)
                .ToList() ?? new List<ILDRecord>();
            return Tuple.Create(result.Item1, records);
        }
    }
}
