using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Exceptions;
using BrireTo.SDK.LorvaDex.Extensions;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.TelvoTec
{
	/// <summary>
	/// Overall parser that derives from the overall parser base. Version 2 of the overall block
	/// (OverallDataV2) holds the measurement's levels, a ModifiedDataSpartan_t: the Leq, the sound
	/// exposure and the other overall levels with their run time.
	/// </summary>
	[SpartanRecordParser(SpartanFileBlock.Overall, SpartanFileBlockVersion.OverallDataV2)]
	public class SpartanOverallParserV2 : SpartanOverallParserBase
	{
		#region Parsers

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpartanOverallParserV2()
		{
			version = SpartanFileBlockVersion.OverallDataV2;
		}

		public override ParseResult Parse(SpartanRecord record, SpartanBlock block)
		{
			if (!TryRead(block, out ModifiedDataSpartan_t levels))
			{
				return ParseResult.ParseError;
			}

			record.ModOverallData = levels;
			record.Leq = levels.LAeq.level;
			return ParseResult.Success;
		}

		#endregion
	}
}
