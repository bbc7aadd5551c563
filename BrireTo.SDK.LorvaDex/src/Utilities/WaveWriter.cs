using System;
using System.IO;
using System.Runtime.CompilerServices;
namespace BrireTo.SDK.LorvaDex.Utilities
{
	/// <summary>
	/// Writes PCM samples as a wave file: the RIFF header ("RIFF", size, "WAVE"), a 16-byte "fmt "
	/// chunk (format 1, channels, sample rate, bytes a second, block align, bits a sample) and the
	/// "data" chunk with the samples as written.
	/// </summary>
	public class WaveWriter : IDisposable
	{
		/// <summary>
		/// Where the RIFF size and the data chunk's size lie in the file.
		/// </summary>
		private const int RiffSizeOffset = 4;
		private const int DataSizeOffset = 40;
		private const int HeaderSize = 44;

		private Stream _stream;
		private BinaryWriter _writer;
		private BinaryReader _reader;
		private bool _disposed;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WaveWriter(short nChannels, int sampleRate, short bitDepth, string fileName)
		{
			_stream = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite);
			_writer = new BinaryWriter(_stream);
			short blockAlign = (short)(nChannels * bitDepth / 8);
			_writer.Write("RIFF"u8);
			_writer.Write(0);
			_writer.Write("WAVEfmt "u8);
			_writer.Write(16);
			_writer.Write((short)1);
			_writer.Write(nChannels);
			_writer.Write(sampleRate);
			_writer.Write(sampleRate * blockAlign);
			_writer.Write(blockAlign);
			_writer.Write(bitDepth);
			_writer.Write("data"u8);
			_writer.Write(0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void WriteData(byte[] data, int offset, int count)
		{
			_writer.Write(data, offset, count);
		}

		/// <summary>
		/// A wave header's size fields depend on the total data written, so they can only be filled
		/// in once writing has ended.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Close()
		{
			if (_disposed)
			{
				return;
			}

			long length = _stream.Length;
			_stream.Position = RiffSizeOffset;
			_writer.Write((int)(length - 8));
			_stream.Position = DataSizeOffset;
			_writer.Write((int)(length - HeaderSize));
			_writer.Dispose();
			_disposed = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				Close();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
