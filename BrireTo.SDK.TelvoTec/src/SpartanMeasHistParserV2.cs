/*
 * A SpartanRecordParser subclass with only an empty constructor, so it keeps the base Parse, which
 * returns NoResult, and the Undefined version.
 */
using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Extensions;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.MetaData;

namespace BrireTo.SDK.TelvoTec
{
	public class SpartanMeasHistParserV2 : SpartanRecordParser
	{
		#region Parsers

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpartanMeasHistParserV2()
		{
		}

		#endregion
	}
}
