using System.IO;
using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using Newtonsoft.Json;

namespace BrireTo.SDK.LorvaDex.Utilities
{
	/// <summary>
	/// Provides a JsonConverter that Handles being called from
	/// JsonSerializer when the sound record is a collection of
	/// individual sound byte recordings. Each recording is written as its time stamp and sample
	/// format; with audio exported, its samples also go to a wave file "&lt;base name&gt;_&lt;n&gt;.wav"
	/// (n counting the recordings this converter wrote, from 1) whose path is written as "File".
	/// The base name's folder, else the data store's files folder, holds the wave files.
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
			_dataStoreProvider = dataStoreProvider;
			_exportAudio = exportAudio;
			_timeStamps = timeStamps;
			_fileName = Path.GetFileName(baseName);
			_folderName = Path.GetDirectoryName(baseName);
			if (string.IsNullOrEmpty(_folderName))
			{
				_folderName = _dataStoreProvider.GetPathProvider().DefFilesPath;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void WriteJson(JsonWriter writer, SpartanSoundRecord value, JsonSerializer serializer)
		{
			writer.WriteStartObject();
			writer.WritePropertyName(nameof(value.Number));
			writer.WriteValue(value.Number);
			writer.WritePropertyName(nameof(value.StartTime));
			writer.WriteValue(value.StartTime);
			writer.WritePropertyName(nameof(value.Duration));
			writer.WriteValue(value.Duration);
			writer.WritePropertyName(nameof(value.Recordings));
			writer.WriteStartArray();
			foreach (SoundRecord recording in value.Recordings)
			{
				writer.WriteStartObject();
				writer.WritePropertyName("TimeStamp");
				writer.WriteValue(_timeStamps != null && _count < _timeStamps.Length ? _timeStamps[_count] : null);
				writer.WritePropertyName(nameof(recording.SampleRate));
				writer.WriteValue(recording.SampleRate);
				writer.WritePropertyName(nameof(recording.Channels));
				writer.WriteValue(recording.Channels);
				writer.WritePropertyName(nameof(recording.NumBitsPerSample));
				writer.WriteValue(recording.NumBitsPerSample);
				writer.WritePropertyName(nameof(recording.NumSamples));
				writer.WriteValue(recording.NumSamples);
				_count++;
				if (_exportAudio)
				{
					Directory.CreateDirectory(_folderName);
					string path = Path.Combine(_folderName, $"{_fileName}_{_count}.wav");
					byte[] data = recording.Data ?? new byte[0];
					using (var wave = new WaveWriter((short)recording.Channels, recording.SampleRate, (short)recording.NumBitsPerSample, path))
					{
						wave.WriteData(data, 0, data.Length);
					}

					writer.WritePropertyName("File");
					writer.WriteValue(path);
				}

				writer.WriteEndObject();
			}

			writer.WriteEndArray();
			writer.WriteEndObject();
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
