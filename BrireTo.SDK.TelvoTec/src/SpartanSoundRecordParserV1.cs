using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.TelvoTec
{
	/// <summary>
	/// Version 1 of the sound records block: the meter's recordings one after another, each a
	/// 32-byte header and its samples. The header is the recording's file name (16 bytes of ASCII,
	/// zero-padded, "SREC&lt;number&gt;.&lt;kind&gt;"), its start (uint, seconds since 1970, UTC), sample
	/// rate (int, Hz), bits a sample (short), channels (short) and the samples' length in bytes
	/// (int); the samples are PCM, little-endian, the channels interleaved. Recordings of one
	/// number make one sound record.
	/// </summary>
	[SpartanRecordParser(SpartanFileBlock.SoundRecords, SpartanFileBlockVersion.v1)]
	public class SpartanSoundRecordParserV1 : SpartanRecordParser
	{
		public const int HeaderSize = 32;

		private const int NameSize = 16;

		private readonly string[] _splitTokens;

		private readonly Regex _srecNumPattern;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpartanSoundRecordParserV1()
		{
			version = SpartanFileBlockVersion.v1;
			_splitTokens = new[] { ".", "\0" };
			_srecNumPattern = new Regex(@"^SREC(\d+)$", RegexOptions.IgnoreCase);
		}

		/// <summary>
		/// Reads the block's recordings into the record's sound records; ParseError where the block
		/// is not laid out as above.
		/// </summary>
		public override ParseResult Parse(SpartanRecord record, SpartanBlock block)
		{
			byte[] data = block.Data;
			var source = new MemoryStream(data, false);
			var records = new List<SpartanSoundRecord>();
			for (int at = 0; at < data.Length;)
			{
				if (data.Length - at < HeaderSize)
				{
					return ParseResult.ParseError;
				}

				string name = Encoding.ASCII.GetString(data, at, NameSize).Split(_splitTokens, StringSplitOptions.None)[0];
				Match number = _srecNumPattern.Match(name);
				int size = BitConverter.ToInt32(data, at + 28);
				if (!number.Success || size < 0 || size > data.Length - at - HeaderSize)
				{
					return ParseResult.ParseError;
				}

				int id = int.Parse(number.Groups[1].Value);
				int sampleRate = BitConverter.ToInt32(data, at + 20);
				short bits = BitConverter.ToInt16(data, at + 24);
				short channels = BitConverter.ToInt16(data, at + 26);
				int samples = bits > 0 && channels > 0 ? size / (bits / 8 * channels) : 0;
				var recording = new SoundRecord
				{
					Id = id,
					SampleRate = sampleRate,
					NumBitsPerSample = bits,
					Channels = channels,
					NumSamples = samples,
					DataStream = new SubStream(source, at + HeaderSize, size),
					DataOffset = 0,
					DataSize = size
				};

				SpartanSoundRecord sound = records.FirstOrDefault(r => r.Number == id);
				if (sound == null)
				{
					sound = new SpartanSoundRecord
					{
						Number = id,
						StartTime = DateTimeOffset.FromUnixTimeSeconds(BitConverter.ToUInt32(data, at + NameSize)).UtcDateTime
					};
					records.Add(sound);
				}

				sound.Recordings.Add(recording);
				sound.Duration += sampleRate > 0 ? (double)samples / sampleRate : 0;
				at += HeaderSize + size;
			}

			record.SoundRecords = records;
			return ParseResult.Success;
		}
	}
}
