using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
	public class SpartanSoundRecordParserV1 : SpartanRecordParser
	{
		private readonly string[] _splitTokens;

		private readonly Regex _srecNumPattern;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpartanSoundRecordParserV1()
		{
		}
	}
}
