using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.LorvaDex.Utilities
{
	/// <summary>   
	/// Handles being called from JsonSerializer when the object 
	/// being serialized is a SubStream
	/// </summary>
	public partial class SubStreamConverter : JsonConverter<SubStream>
	{
		/// <summary>
		/// Without this converter Json.NET would serialize SubStream's public properties rather
		/// than the data the region covers.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void WriteJson(JsonWriter writer, SubStream value, JsonSerializer serializer)
		{
		}

		/// <summary>
		/// Only writes: Json.NET never reads through this converter.
		/// </summary>
		public override bool CanRead => false;

		public override SubStream ReadJson(JsonReader reader, System.Type objectType, SubStream existingValue, bool hasExistingValue, JsonSerializer serializer)
		{
			throw new System.NotSupportedException("SubStreamConverter only writes.");
		}
	}
}
