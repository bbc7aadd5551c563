/*
 * Adds only an empty constructor to SpartanRecordParser, so the base Parse returning NoResult and
 * the Undefined version both stay in effect.
 */
using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Exceptions;
using BrireTo.SDK.LorvaDex.Extensions;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.MetaData;

namespace BrireTo.SDK.TelvoTec
{
	public class SpartanTimeHistParserV4 : SpartanRecordParser
	{
		#region Parsers		

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpartanTimeHistParserV4()
		{
		}

		#endregion
	}
}
