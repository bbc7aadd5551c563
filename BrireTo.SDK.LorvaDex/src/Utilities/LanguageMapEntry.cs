/*
 * One language's text. It holds a map from string ids to translations, the data stores those came
 * from keyed by name, and a length figure. Three parsers take standard-string, help-string and
 * local files.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using GalaSoft.MvvmLight.Ioc;
using BrireTo.SDK.LorvaDex.Interface;

namespace BrireTo.SDK.LorvaDex.Utilities
{
	public class LanguageMapEntry
	{
		/// <summary>
		/// Static and read-only, so a single Regex instance is shared by every LanguageMapEntry.
		/// </summary>
		private static readonly Regex s_idsDefinition;

		private Dictionary<string, string> m_translations;
		private Dictionary<string, IDataStore> m_files;
		private int m_longest;

		[ExcludeFromCodeCoverage]
		public Dictionary<string, string> Translations { get; set; }

		[ExcludeFromCodeCoverage]
		public Dictionary<string, IDataStore> Files { set { } }

		[ExcludeFromCodeCoverage]
		public int Longest { set { } }

		[ExcludeFromCodeCoverage]
		public void ParseStdStringsFile(IDataStore file) { }

		[ExcludeFromCodeCoverage]
		public void ParseHelpStringsFile(IDataStore file) { }

		[ExcludeFromCodeCoverage]
		public void ParseLocalFile(IDataStore file) { }

		[ExcludeFromCodeCoverage]
		public LanguageMapEntry() { }

		[ExcludeFromCodeCoverage]
		static LanguageMapEntry() { }
	}
}
