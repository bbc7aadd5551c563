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
	/// Overall parser that derives from the overall parser base and adds no members.
	/// </summary>
	public class SpartanOverallParserV2 : SpartanOverallParserBase
	{
		#region Parsers

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpartanOverallParserV2()
		{
		}

		#endregion
	}
}
