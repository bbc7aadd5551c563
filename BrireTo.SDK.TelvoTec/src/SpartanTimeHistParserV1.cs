using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Exceptions;
using BrireTo.SDK.LorvaDex.Extensions;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.MetaData;

namespace BrireTo.SDK.TelvoTec
{
	/// <summary>
	/// Version 1 of the time history block: one entry per logging period, each the period's start
	/// (seconds since 1970, UTC) and length in seconds (two uints), then its LAeq, LAS max and LC
	/// peak (three floats, dB).
	/// </summary>
	[SpartanRecordParser(SpartanFileBlock.TimeHist, SpartanFileBlockVersion.v1)]
	public class SpartanTimeHistParserV1 : SpartanRecordParser
	{
		public const int EntrySize = 20;

		#region Parser

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpartanTimeHistParserV1()
		{
			version = SpartanFileBlockVersion.v1;
		}

		public override ParseResult Parse(SpartanRecord record, SpartanBlock block)
		{
			if (block.Data.Length % EntrySize != 0)
			{
				return ParseResult.ParseError;
			}

			var entries = new List<TimeHistoryEntry_t>();
			for (var at = 0; at < block.Data.Length; at += EntrySize)
			{
				entries.Add(new TimeHistoryEntry_t
				{
					Timestamp = BitConverter.ToUInt32(block.Data, at),
					runLength = BitConverter.ToUInt32(block.Data, at + 4),
					Laeq = BitConverter.ToSingle(block.Data, at + 8),
					LasMax = BitConverter.ToSingle(block.Data, at + 12),
					Lcpk = BitConverter.ToSingle(block.Data, at + 16)
				});
			}

			record.TimeHistory = entries;
			record.TimeHistoryMetricFlags |= TimeHistoryMetricFlags.LAeq;
			record.TimeHistoryMetricFlags_B2 |= TimeHistoryMetricFlags_B2.LAS;
			record.TimeHistoryMetricFlags_B3 |= TimeHistoryMetricFlags_B3.LCPK;
			record.ThPeriod = entries.Count > 0 ? entries[0].runLength : (float?)null;
			return ParseResult.Success;
		}

		#endregion
	}
}
