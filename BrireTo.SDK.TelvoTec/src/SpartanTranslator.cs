/*
 * Keeps a Spartan translator's state: a data file info, an end position and a maximum record
 * length, six flags and a list of strings. Nothing here reads or writes a file, and the
 * constructor sets no field, so each starts as null, zero or false. The write-only properties drop
 * their values, so the fields change only from code inside the class. DataRecords reads its own
 * backing field rather than _dataRecords.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Exceptions;
using BrireTo.SDK.LorvaDex.Extensions;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.TelvoTec.Base;
using BrireTo.SDK.TelvoTec.Interface;
using BrireTo.SDK.TelvoTec.Utilities;

namespace BrireTo.SDK.TelvoTec
{
	/// <summary>
	/// Translator for Spartan files. Apart from DataRecords, its public properties only accept
	/// values, and setting them does not change the stored fields.
	/// </summary>
	public partial class SpartanTranslator : TranslatorBase, ISpartanTranslator, ILDTranslator
	{
		/// <summary>
		/// Readonly, so only an initializer or a constructor can set it; the constructor shown sets
		/// nothing, so it stays null.
		/// </summary>
		private readonly IDataFileInfo _dataRecords;

		private long _actualEndPos;

		private long _maxRecordLength;

		/// <summary>
		/// These six flags start false, and none of the setters writes them.
		/// </summary>
		private bool _gotMeasSettings;

		private bool _gotUserProps;

		private bool _gotSysSettings;

		private bool _gotOverall;

		private bool _gotSessionLog;

		private bool _gotTimeHist;

		#region Private Members

		/// <summary>
		/// The constructor does not create this list, so it stays null until it is assigned, and
		/// calling Add on it before then throws.
		/// </summary>
		private List<string> _blkHdrFailureMsgList;

		#endregion Private Members

		#region Public Properties

		/// <summary>
		/// A get-only auto-property with its own hidden backing field; the constructor does not set
		/// it, so it returns null.
		/// </summary>
		public IDataFileInfo DataRecords
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
		}

		/// <summary>
		/// Setting this property discards the value; the field behind it is not updated.
		/// </summary>
		public long ActualEndPos {
			[MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CA1044 // Properties should not be write only
			set => _ = value;
#pragma warning restore CA1044 // Properties should not be write only
		}

		public long MaxRecordLength {
			[MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CA1044 // Properties should not be write only
			set => _ = value;
#pragma warning restore CA1044 // Properties should not be write only
		}

		public bool GotMeasSettings {
			[MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CA1044 // Properties should not be write only
			set => _ = value;
#pragma warning restore CA1044 // Properties should not be write only
		}

		public bool GotUserProps {
			[MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CA1044 // Properties should not be write only
			set => _ = value;
#pragma warning restore CA1044 // Properties should not be write only
		}

		public bool GotSysSettings {
			[MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CA1044 // Properties should not be write only
			set => _ = value;
#pragma warning restore CA1044 // Properties should not be write only
		}

		public bool GotOverall {
			[MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CA1044 // Properties should not be write only
			set => _ = value;
#pragma warning restore CA1044 // Properties should not be write only
		}

		public bool GotSessionLog {
			[MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CA1044 // Properties should not be write only
			set => _ = value;
#pragma warning restore CA1044 // Properties should not be write only
		}

		public bool GotTimeHist {
			[MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CA1044 // Properties should not be write only
			set => _ = value;
#pragma warning restore CA1044 // Properties should not be write only
		}

		/// <summary>
		/// Discards the manifest passed in, and there is no getter to read one back through this
		/// property.
		/// </summary>
		public ManifestBlockSpartan_t FileManifest {
			[MethodImpl(MethodImplOptions.NoInlining)]
#pragma warning disable CA1044 // Properties should not be write only
			set => _ = value;
#pragma warning restore CA1044 // Properties should not be write only
		}

		#endregion Public Properties

		#region .ctors

		/// <summary>
		/// Leaves every field at its default, whereas the Slm translator's constructor first
		/// creates its meta blocks and its failure list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpartanTranslator()
		{
		}

		#endregion .ctors

		#region Parsers

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ExtractBlockToFile(FileStream fs, string fileToWrite, int startOffset, int length)
		{
		}

		#endregion Parsers
	}
}
