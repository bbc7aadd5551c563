using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Base;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
namespace BrireTo.SDK.LorvaDex.Utilities
{
	/// <summary>
	/// Holds the band label tables used when building time-history charts.
	/// </summary>
	public class TimeHistoryHelper
	{
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Excepiton logged")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void PushSpartanTimeHistoryToHtml(SpartanRecord spartanRecord, ChartDataInteropBase chartData,
			bool includeHeatmaps)
		{
			// The times go in milliseconds since 1970, each row being the entry's LAeq, LAS max and
			// LC peak (null where the entry holds none). The record's time history holds no octave
			// bands, so there is no heat map to add.
			var entries = spartanRecord?.TimeHistory ?? new List<TimeHistoryEntry_t>();
			var times = new List<double>();
			var rows = new List<double?[]>();
			foreach (var entry in entries)
			{
				times.Add(entry.Timestamp * 1000.0);
				rows.Add(new[] { Level(entry.LAeq), Level(entry.LasMax), Level(entry.Lcpk) });
			}

			chartData.AddTimes(times);
			chartData.AddThumb(rows);
		}

		private static double? Level(float level) =>
			float.IsNaN(level) || level <= SPLConstants.INVALID_MEAS_FLOAT ? (double?)null : System.Math.Round(level, 2);

		/// <summary>
		/// Pushes the oba11 cont data.
		/// </summary>
		/// <param name="chartData">The chart data.</param>
		/// <param name="rec">The record.</param>
		/// <param name="labels">The labels.</param>
		/// <param name="keys">The keys.</param>
		/// <param name="oba11SetCount">The oba11 set count.</param>
		/// <param name="numObas">The number obas.</param>
		/// <param name="min">The minimum.</param>
		/// <param name="max">The maximum.</param>
		/// <param name="heatData">The heat data.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InsertObaData(ChartDataInteropBase chartData, BrinoRen rec, IList<string> labels, IList<string> keys,
			int oba11SetCount, int numObas, double min, double max, float[][] heatData)
		{
		}

		/// <summary>
		/// 11 octave-band labels from 16 Hz to 16 kHz. readonly fixes only the array reference, so
		/// callers can still overwrite entries; treat the contents as shared.
		/// </summary>
		public readonly string[] FullFreqs = { "16", "31.5", "63", "125", "250", "500", "1k", "2k", "4k", "8k", "16k" };

		/// <summary>
		/// 31 third-octave labels over the same span: 10 octaves at 3 bands each, plus the closing
		/// 16k band. These are nominal names, not exact frequencies.
		/// </summary>
		public readonly string[] ThirdFreqs =
{
			"16", "20", "25", "31.5", "40", "50", "63", "80", "100", "125", "160", "200", "250", "315", "400", "500",
			"630", "800", "1k", "1.25k", "1.6k", "2k", "2.5k", "3.15k", "4k", "5k", "6.3k", "8k", "10k", "12.5k", "16k"
		};
	}
}
