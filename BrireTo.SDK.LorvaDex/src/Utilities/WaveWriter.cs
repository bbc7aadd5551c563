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
		private BinaryWriter _w;
		private BinaryReader _r;
		private bool _disposed;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WaveWriter(short nChannels, int sampleRate, short bitDepth, string fileName)
		{
			_stream = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite);
			_w = new BinaryWriter(_stream);
			short blockAlign = (short)(nChannels * bitDepth / 8);
			_w.Write("RIFF"u8);
			_w.Write(0);
			_w.Write("WAVEfmt "u8);
			_w.Write(16);
			_w.Write((short)1);
			_w.Write(nChannels);
			_w.Write(sampleRate);
			_w.Write(sampleRate * blockAlign);
			_w.Write(blockAlign);
			_w.Write(bitDepth);
			_w.Write("data"u8);
			_w.Write(0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void WriteData(byte[] data, int offset, int count)
		{
			_w.Write(data, offset, count);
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
			_w.Write((int)(length - 8));
			_stream.Position = DataSizeOffset;
			_w.Write((int)(length - HeaderSize));
			_w.Dispose();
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
