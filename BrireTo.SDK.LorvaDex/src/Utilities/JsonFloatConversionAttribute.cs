/*
 * An attribute carrying an InvalidValue number for floating-point JSON conversion.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace BrireTo.SDK.LorvaDex.Utilities
{
	public class JsonFloatConversionAttribute : Attribute
	{
		public double InvalidValue;

		[ExcludeFromCodeCoverage]
		public JsonFloatConversionAttribute() { }
	}
}
