/*
 * Adds nothing to SpartanRecordParser but an empty constructor, so Parse stays the base one, which
 * returns NoResult, and version stays Undefined.
 */
using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Extensions;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.MetaData;

namespace BrireTo.SDK.TelvoTec
{
	public class SpartanNoteParserV1 : SpartanRecordParser
	{
		#region Parsers

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpartanNoteParserV1()
		{
		}

		#endregion Parsers
	}
}
