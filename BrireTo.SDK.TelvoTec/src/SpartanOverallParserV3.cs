/*
 * Derives from SpartanOverallParserBase with only an empty constructor, so version remains
 * Undefined from the root constructor and Parse returns NoResult.
 */
using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Exceptions;
using BrireTo.SDK.LorvaDex.Extensions;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
	public class SpartanOverallParserV3 : SpartanOverallParserBase
	{
		#region Parsers

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpartanOverallParserV3()
		{
		}

		#endregion
	}
}
