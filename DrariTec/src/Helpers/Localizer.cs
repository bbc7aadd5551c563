using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using BrireTo.SDK.LorvaDex.Utilities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrariTec.Helpers
{
    public class Localizer
    {
        private static readonly Regex IDSDefinition = new Regex("(IDS_[A-Za-z0-9_]+)={([\\s\\S]+)}")
																			, IDSUsage = new Regex( "Translate {Text = \"([A-Za-z0-9_]+)\"}" );		// needs to catch the _ no matter where in the tag

        private static string s_localeFolder = null;
		
        private static bool initializing = false
            , initialized = false;
        private static object mutex = new object();
        private static Dictionary<string, (Dictionary<string, string> attributes, string file, DateTime lastDate)> s_languageMap = null;
        private static string _deviceLanguage = null;
        private static string _docRoot;
        private static string _outRoot;
        private static string _currentLanguage;
        public static IEnumerable<string> Languages => s_languageMap.Keys;
        private static string DocRoot { set => s_localeFolder = value; }
        private static string OutRoot { set { } }
        private static string CurLang { set => _currentLanguage = value; }
        public static string AppLangFile { get; } = "DrariTec.app.locale";
        public static void LoadAppLocale()
        {
            #if DEBUG
            if( !initializing )
            {
                InitLocalizer( GeneralUtilities.GetPersistenceFile(""), GeneralUtilities.GetPersistenceFile( "" ), "en-US" );
            }
            #endif
        }

        public static void InitLocalizer( String docRoot, String outputRoot, String devLanguage )
        {
            if( initializing )
                return;
            initializing = true;

            if( !initialized )
            {
                initialized = true;
                if( Directory.Exists( @"C:\Projects\BrireTo\Current\LD_Applications\AppXF\DrariTec" ) )
                {
                    DocRoot = @"C:\Projects\BrireTo\Current\LD_Applications\AppXF\DrariTec";
                    OutRoot = @"C:\Projects\BrireTo\Current\LD_Applications\AppXF";
                }
                else
                {
                    DocRoot = docRoot;
                    OutRoot = outputRoot;
                }
                _deviceLanguage = devLanguage;
                CurLang = _deviceLanguage;
            }

            object obj = Property.GetProperty( Property.FormatSetting );
            if( obj != null )
            {
                if( obj is int )
                    InitCurrentLanguage( (int)obj, docRoot, devLanguage );
            }

            if( s_languageMap == null )
                initializing = false;
        }

        public static void SetCurrentLanguage( string lang)
        {
            var currentLanguageFile = new DirectoryInfo( s_localeFolder ).GetFiles( $"*.locale" ).FirstOrDefault( f => f.Name.StartsWith( $"{lang}." ) );
            if( currentLanguageFile == null )
                return;

            ParseLocalFile( currentLanguageFile.FullName, lang, currentLanguageFile.LastWriteTime );
            CurLang = lang;
        }

        public static void InitCurrentLanguage( int val, String docRoot, String lang )
        {
            CurLang = lang;

            string rootFolder = docRoot;
            var currentLanguageFile = new DirectoryInfo( rootFolder ).GetFiles( $"*_{lang}.locale" ).FirstOrDefault();
            if (currentLanguageFile != null)
            {
                if( initialized )
                {
                    initialized = false;
                    OutRoot = docRoot;
                }

                s_languageMap?.Clear();
                ParseLocalFile( currentLanguageFile.FullName, lang, currentLanguageFile.LastWriteTime );
            }
        }

        private static void LocalizeDirectory( DirectoryInfo dir, String langCode, String outputFolder )
        {
        }

        private static void ParseLocalFile( string file, string lang, DateTime modDate )
        {
            string[] lines = File.ReadAllLines( file );
            Dictionary<string, string> attrs = null;
            foreach( string line in lines )
            {
                if( line.StartsWith( "#AttrStart#" ) )
                    attrs = new Dictionary<string, string>();
                else if (line.StartsWith( "#AttrEnd#" ))
                {
                    if( attrs != null && attrs.Count > 0 )
                    {
                        if( s_languageMap == null )
                            s_languageMap = new Dictionary<string, (Dictionary<string, string> attributes, string file, DateTime lastDate)>();
                        s_languageMap[ lang ] = ( attrs, file, modDate );
                    }
                    attrs = null;
                }
                // Attributes are surrounded by #AttrStart# and #AttrEnd# tags (see .locale file)
                else if( attrs != null && line.Contains( "=" ) )
                {
                    var chunks = line.Split( new char[] { '=' }, 2 );
                    if( chunks.Length > 0 && !chunks[ 0 ].StartsWith( "#" ) )
                        attrs[ chunks[ 0 ] ] = chunks[ 1 ];
                }
            }
        }
        
        public static void Localize(string inputPath, string lang, string outputPath)
        {
        }
    }

    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        const string ResourceId = "BrireTo.SDK.LDCommonStd.Properties";

        string text;

        public string Text { set { text = value; } }

        /// <summary>
        /// The text in the current language from the SDK's string table, else the text itself.
        /// </summary>
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (text == null)
                return string.Empty;
            return BrireTo.SDK.MimeMex.Properties.Resources.ResourceManager.GetString(text, System.Globalization.CultureInfo.CurrentUICulture) ?? text;
        }
    }
}
