using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using Newtonsoft.Json;

namespace BrireTo.SDK.LorvaDex.Utilities
{
	/// <summary>
	/// Provides a JsonConverter that Handles being called from
	/// JsonSerializer when the sound record is a collection of
	/// individual sound byte recordings.
	/// </summary>
	/// <seealso cref="JsonConverter{SpartanSoundRecord}" />
	public partial class SpartanSoundRecordConverter : JsonConverter<SpartanSoundRecord>
	{
		private string _folderName;
		private string _fileName;
#pragma warning disable IDE0044 // Add readonly modifier
		/// <summary>
		/// Left writable on purpose; the analyzer's readonly suggestion is silenced for this field
		/// alone.
		/// </summary>
		private uint _count;
#pragma warning restore IDE0044 // Add readonly modifier

		private readonly IDataStoreProvider _dataStoreProvider;
		private readonly bool _exportAudio;
		/// <summary>
		/// One plain time stamp per individual recording, not the start/end ranges with an index
		/// that SoundRecordConverter takes.
		/// </summary>
		private readonly string[] _timeStamps;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpartanSoundRecordConverter(IDataStoreProvider dataStoreProvider, string baseName, bool exportAudio, string[] timeStamps)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void WriteJson(JsonWriter writer, SpartanSoundRecord value, JsonSerializer serializer)
		{
		}

		/// <summary>
		/// Only writes: Json.NET never reads through this converter.
		/// </summary>
		public override bool CanRead => false;

		public override SpartanSoundRecord ReadJson(JsonReader reader, System.Type objectType, SpartanSoundRecord existingValue, bool hasExistingValue, JsonSerializer serializer)
		{
			throw new System.NotSupportedException("SpartanSoundRecordConverter only writes.");
		}
	}
}
