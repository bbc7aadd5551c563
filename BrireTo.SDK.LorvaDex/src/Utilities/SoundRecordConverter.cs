using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using Newtonsoft.Json;

namespace BrireTo.SDK.LorvaDex.Utilities
{
	/// <summary>
	/// Handles being called from JsonSerializer when the sound
	/// record is an array of sound bytes paired with an index
	/// into a collection of start/end times. This is a standard
	/// SLMX2 sound record. This can be either a raw recording,
	/// or a continous recording with start/end markers for events.
	/// </summary>
	public partial class SoundRecordConverter : JsonConverter<SoundRecord>
	{
		/// <summary>
		/// These names are fixed once per converter, so every record written by one instance shares
		/// the same folder and base file name.
		/// </summary>
		private readonly string _folderName;
		private readonly string _fileName;
		private readonly IDataStoreProvider _dataStoreProvider;
		private readonly bool _exportAudio;

		private uint _count;
		/// <summary>
		/// Each entry pairs a start and end time with the index that a sound record's bytes point
		/// at.
		/// </summary>
		private (string startTime, string endTime, int index)[] _audRecs;
		/// <summary>
		/// Voice entries carry only a start time, unlike the audio entries above.
		/// </summary>
		private (string startTime, int index)[] _voiceRecs;
		private int _voiceRecsCnt;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SoundRecordConverter(IDataStoreProvider dataStoreProvider, string baseName, bool exportAudio, (string startTime, string endTime, int index)[] audRecs,
			(string startTime, int index)[] voiceRecs)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void WriteJson(JsonWriter writer, SoundRecord value, JsonSerializer serializer)
		{
		}

		/// <summary>
		/// Only writes: Json.NET never reads through this converter.
		/// </summary>
		public override bool CanRead => false;

		public override SoundRecord ReadJson(JsonReader reader, System.Type objectType, SoundRecord existingValue, bool hasExistingValue, JsonSerializer serializer)
		{
			throw new System.NotSupportedException("SoundRecordConverter only writes.");
		}
	}
}
