/*
 * Holds fixed upper and lower limits as private constants, each pair spanning 120 units.
 */
using BrireTo.SDK.LorvaDex;
using BrireTo.SDK.LorvaDex.Exceptions;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.VelnoVia
{
	public class MicRange
	{
		private const int LnUpperLimit = 140;

		private const int LnLowerLimit = 20;

		private const int LnA12UpperLimit = 182;

		private const int LnA12LowerLimit = 62;
	}
}
