/*
 * Derives from SpartanOverallParserBase. Its constructor runs after the base constructors, so the
 * v8 it assigns replaces their Undefined. Parse is not overridden and still returns NoResult.
 */
using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Exceptions;
using BrireTo.SDK.LorvaDex.Extensions;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.TelvoTec
{
	public class SpartanOverallParserV8 : SpartanOverallParserBase
	{
		private const int ExpectedSuccesses = 11;

		#region Parsers

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpartanOverallParserV8()
		{
			version = SpartanFileBlockVersion.v8;
		}

		#endregion
	}
}
