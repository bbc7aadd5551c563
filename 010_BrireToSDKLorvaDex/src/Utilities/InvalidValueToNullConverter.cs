using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace BrireTo.SDK.LorvaDex.Utilities
{
	/// <summary>
	/// Json.NET converter built around one sentinel reading that is to be written as null.
	/// </summary>
	public class InvalidValueToNullConverter : JsonConverter
	{
		private readonly double _invalidValue;

		[ExcludeFromCodeCoverage]
		public InvalidValueToNullConverter(double invalidValue)
		{
			
		}

		[ExcludeFromCodeCoverage]
		public InvalidValueToNullConverter(float invalidValue) : this((double) invalidValue)
		{
			
		}

		[ExcludeFromCodeCoverage]
		public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
		{
			
		}

	}
}
