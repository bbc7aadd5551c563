/*
 * A SpartanRecordParser subclass with only an empty constructor, so Parse returns NoResult and
 * version stays Undefined from the base constructor.
 */
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Extensions;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
	public class SpartanSessionLogParserV1 : SpartanRecordParser
	{
		#region Parsers

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpartanSessionLogParserV1()
		{
		}

		#endregion
	}
}
