/*
 * A per-meter auto-download setting built on MeterSelectionItem that compares by value. Two cases
 * are equal only when the meter Id, the download trigger and the stale-file deletion flag all
 * match, while the hash uses the Id alone.
 */
using System.Diagnostics.CodeAnalysis;
using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.LorvaDex.Utilities
{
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

		/// <summary>
		/// Two cases are equal when they are for the same meter with the same settings.
		/// </summary>
		public bool Equals(IndividualAutoDownloadCase other)
		{
			// A null argument gives false before any field is read. After that the Id and both
			// settings fields must match.
			return !(other is null) && Id == other.Id && _downloadFileTrigger == other._downloadFileTrigger &&
			       _deleteStaleFiles == other._deleteStaleFiles;
		}

		public override bool Equals(object obj) => Equals(obj as IndividualAutoDownloadCase);

		/// <summary>
		/// Equal cases always share an Id, so hashing on Id alone agrees with Equals. Cases for one
		/// meter with different settings simply land in the same hash bucket.
		/// </summary>
		public override int GetHashCode() => Id;
	}
}
