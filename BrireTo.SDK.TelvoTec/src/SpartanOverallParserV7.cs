/*
 * Subclasses SpartanOverallParserBase with an empty constructor alone, so it inherits the Parse
 * that returns NoResult and keeps the Undefined version from the root constructor.
 */
using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Exceptions;
using BrireTo.SDK.LorvaDex.Extensions;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.TelvoTec
{
	public class SpartanOverallParserV7 : SpartanOverallParserBase
	{
		#region Parsers

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpartanOverallParserV7()
		{
		}

		#endregion
	}
}
