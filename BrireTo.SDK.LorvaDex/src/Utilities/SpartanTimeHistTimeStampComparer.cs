using System.Collections.Generic;
using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.LorvaDex.Utilities
{
	/// <summary>
	/// This comparer allows us to find entries in a collection that are
	/// within a certain number of milliseconds of the target value.
	/// This allows us to reasonably sync measurements.
	/// </summary>
	/// <seealso cref="IComparer{TimeHistoryEntry_t}" />
	public partial class SpartanTimeHistTimeStampComparer : IComparer<TimeHistoryEntry_t>
	{
		/// <summary>
		/// If entries within the tolerance compare as equal, the ordering is not transitive, so use
		/// this comparer for lookups rather than for sorting.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpartanTimeHistTimeStampComparer()
		{
		}

		/// <summary>
		/// Orders entries by their time in milliseconds: the whole seconds of the timestamp plus the
		/// milliseconds since midnight where the entry carries them.
		/// </summary>
		public int Compare(TimeHistoryEntry_t x, TimeHistoryEntry_t y)
		{
			if (ReferenceEquals(x, y))
				return 0;
			if (x is null)
				return -1;
			if (y is null)
				return 1;
			return (x.Timestamp * 1000UL + x.TimestampMs).CompareTo(y.Timestamp * 1000UL + y.TimestampMs);
		}
	}
}
