using System.Diagnostics.CodeAnalysis;
using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.LorvaDex.Utilities
{
	/// <summary>
	/// Meter selection entry that also holds per-meter auto-download settings; equality with
	/// another case is declared through IEquatable.
	/// </summary>
	public class IndividualAutoDownloadCase : MeterSelectionItem, System.IEquatable<IndividualAutoDownloadCase>
	{
		private DownloadEvent _downloadFileTrigger;
		private bool _deleteStaleFiles;

		[ExcludeFromCodeCoverage]
		public DownloadEvent DownloadFileTrigger { set { } }

		[ExcludeFromCodeCoverage]
		public bool DeleteStaleFiles { set { } }

		[ExcludeFromCodeCoverage]
		public IndividualAutoDownloadCase() { }

		[ExcludeFromCodeCoverage]
		public IndividualAutoDownloadCase(KnownMeterEntry entry) { }
	}
}
