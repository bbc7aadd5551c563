/*
 * A Newtonsoft.Json converter for double and float and their nullable forms. It reads a JSON null
 * as the sentinel held in _invalidValue and turns any other token into the requested floating
 * type.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace BrireTo.SDK.LorvaDex.Utilities
{
	public class InvalidValueToNullConverter : JsonConverter
	{
		private readonly double _invalidValue;

		[ExcludeFromCodeCoverage]
		public InvalidValueToNullConverter(double invalidValue)
		{
			
		}

		/// <summary>
		/// A float sentinel is widened to double and passed on to the double constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public InvalidValueToNullConverter(float invalidValue) : this((double) invalidValue)
		{
			
		}

		[ExcludeFromCodeCoverage]
		public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
		{
			
		}

		public override bool CanConvert(System.Type objectType)
		{
			// Unwrapping Nullable<T> lets double? and float? pass the check as well as double and
			// float.
			var type = System.Nullable.GetUnderlyingType(objectType) ?? objectType;
			return type == typeof(double) || type == typeof(float);
		}

		/// <summary>
		/// A null in the JSON reads back as the sentinel reading.
		/// </summary>
		public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue, JsonSerializer serializer)
		{
			var type = System.Nullable.GetUnderlyingType(objectType) ?? objectType;
			var value = reader.TokenType == JsonToken.Null ? _invalidValue : System.Convert.ToDouble(reader.Value, System.Globalization.CultureInfo.InvariantCulture);
			// For a float or float? target the double is narrowed to float here, so digits beyond
			// float precision are dropped.
			return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
