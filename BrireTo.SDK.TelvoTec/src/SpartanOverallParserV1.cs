using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Exceptions;
using BrireTo.SDK.LorvaDex.Extensions;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
	/// <summary>
	/// Derives from the record parser directly rather than from the overall base. Version 1 of the
	/// overall block is an OverallDataSpartan_t: the start, stop and run time and the model.
	/// </summary>
	[SpartanRecordParser(SpartanFileBlock.Overall, SpartanFileBlockVersion.v1)]
	public class SpartanOverallParserV1 : SpartanRecordParser
	{
		#region Parsers

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpartanOverallParserV1()
		{
			version = SpartanFileBlockVersion.v1;
		}

		public override ParseResult Parse(SpartanRecord record, SpartanBlock block)
		{
			if (!TryRead(block, out OverallDataSpartan_t overall))
			{
				return ParseResult.ParseError;
			}

			record.OverallData = overall;
			record.OverallDataVer = 1;
			record.StartTimeSeconds = overall.startTime;
			record.RunTimeSeconds = overall.runTime;
			return ParseResult.Success;
		}

		#endregion Parsers
	}
}
