/*
 * An intermediate SpartanRecordParser subclass with only an empty constructor; classes derived
 * from it get the base Parse, which returns NoResult, unless they override it.
 */
using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Exceptions;
using BrireTo.SDK.LorvaDex.Extensions;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
	public class SpartanOverallParserBase : SpartanRecordParser
	{
		#region Parsers

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpartanOverallParserBase()
		{
		}

		#endregion Parsers
	}
}
