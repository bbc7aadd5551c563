using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Extensions;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.MetaData;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.TelvoTec.Interface;

namespace BrireTo.SDK.TelvoTec
{
	public partial class SpartanRecordParser : ISpartanRecordParser
	{
		/// <summary>
		/// Maps each block id, then each version, to a factory for its parser, and it is filled
		/// once by the static constructor.
		/// </summary>
		private static Dictionary<SpartanFileBlock, Dictionary<SpartanFileBlockVersion, Func<ISpartanRecordParser>>>
			s_parsers;

		private static readonly int s_fileHeaderSize;

		private static readonly int s_blockHeaderSize;

		private static readonly int s_blockFooterSize;

		public static int FileHeaderSize
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => s_fileHeaderSize;
		}

		public static int BlockHeaderSize
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => s_blockHeaderSize;
		}

		public static int BlockFooterSize
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => s_blockFooterSize;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static SpartanRecordParser()
		{
			// Finds every concrete parser type in this assembly together with its parser
			// attributes, so a new parser is found without registering it here.
			var source = from t in Assembly.GetAssembly(typeof(SpartanRecordParser)).GetTypes()
				where typeof(ISpartanRecordParser).IsAssignableFrom(t) && !t.IsAbstract
				select (
					from c in t.GetCustomAttributes(typeof(SpartanRecordParserAttribute)).Cast<SpartanRecordParserAttribute>()
					select (id: (ulong)c.Id, max: (int)c.Version.Max, type: t)).ToArray();
			var dictionary = new Dictionary<SpartanFileBlock, Dictionary<SpartanFileBlockVersion, Func<ISpartanRecordParser>>>();
			foreach (var grouping in source.SelectMany(a => a).GroupBy(a => a.id).OrderByDescending(g => g.Key))
			{
				var orderedMax = grouping.OrderByDescending(t => t.max).ToArray();
				var dictionary2 = new Dictionary<SpartanFileBlockVersion, Func<ISpartanRecordParser>>();
				// Only versions 1 to 8 are filled. For each version it takes the parser with the
				// highest declared maximum that does not exceed that version (both zero-based), and
				// versions with no match are skipped.
				foreach (var versionNumber in Enumerable.Range(1, 8))
				{
					var parser = orderedMax.FirstOrDefault(y => y.max <= versionNumber - 1);
					if (parser.type == null)
					{
						continue;
					}

					// Version numbers are stored zero-based, so version 1 maps to enum value 0.
					var key = (SpartanFileBlockVersion)(versionNumber - 1);
					var ctor = parser.type.GetConstructor(Type.EmptyTypes);
					// Types without a public parameterless constructor are skipped and get no
					// factory.
					if (ctor == null)
					{
						continue;
					}

					dictionary2.Add(key, () => (ISpartanRecordParser)ctor.SafeInvoke());
				}

				// Throws if two groups share an id, but GroupBy already keeps the ids unique.
				dictionary.Add((SpartanFileBlock)grouping.Key, dictionary2);
			}

			s_parsers = dictionary;
			s_fileHeaderSize = Marshal.SizeOf<FileInfoHeaderSpartan_t>();
			s_blockHeaderSize = Marshal.SizeOf<BlockHeaderSpartan_t>();
			s_blockFooterSize = Marshal.SizeOf<BlockFooterSpartan_t>();
		}

		/// <summary>
		/// The parser of a block, found by the block id named as its tag and by its version as the
		/// file gives it (one-based); null where none reads it.
		/// </summary>
		public static SpartanRecordParser For(BlockTagSpartan tag, int version)
		{
			if (!Enum.TryParse(tag.ToString(), out SpartanFileBlock id) || !s_parsers.TryGetValue(id, out var versions) ||
				!versions.TryGetValue((SpartanFileBlockVersion)(version - 1), out var create))
			{
				return null;
			}

			return (SpartanRecordParser)create();
		}

		/// <summary>
		/// Reads the block's data into the record; ParseError where the data is not laid out as
		/// the block's version is.
		/// </summary>
		public virtual ParseResult Parse(SpartanRecord record, SpartanBlock block) => ParseResult.NoResult;

		/// <summary>
		/// The block's data as one T, when its length is T's.
		/// </summary>
		protected static bool TryRead<T>(SpartanBlock block, out T value)
		{
			if (block.Data.Length != Marshal.SizeOf<T>())
			{
				value = default(T);
				return false;
			}

			value = Helper.IOHelper.BytesToStruct<T>(block.Data, 0);
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ExtractNotesAndMarkers(SpartanRecord rec)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void SwapTwaOn730DueToThemBeingBackwards(ISpartanRecord record, TimeHistoryEntry_t entry,
			int indexTwa3, int indexTwa5)
		{
			// Swaps the two time-weighted-average entries only when the overall data is valid and
			// the model is a 730 or a Duo; every other model is left unchanged.
			if (record.OverallData.IsValid == false)
			{
				return;
			}

			var model = record.OverallData.Model;
			if (!(model == SpartanModelType.DB_730) && !(model == SpartanModelType.DB_Duo))
			{
				return;
			}

			var values = entry.X21MetricsList;
			// Locking on the values array keeps two concurrent swaps of the same entry from
			// mixing.
			lock (values)
			{
				var twa3 = values[indexTwa3];
				var twa5 = values[indexTwa5];
				values[indexTwa5] = twa3;
				values[indexTwa3] = twa5;
			}
		}

		#region .ctors

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpartanRecordParser()
		{
			version = SpartanFileBlockVersion.Undefined;
		}

		#endregion
	}
}
