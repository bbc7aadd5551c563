using System;
using System.IO;
using System.Runtime.CompilerServices;
namespace BrireTo.SDK.LorvaDex.Utilities
{
	public class WaveWriter : IDisposable
	{
		private Stream _stream;
		private BinaryWriter _w;
		private BinaryReader _r;
		private bool _disposed;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WaveWriter(short nChannels, int sampleRate, short bitDepth, string fileName)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void WriteData(byte[] data, int offset, int count)
		{
		}

		/// <summary>
		/// A wave header's size fields depend on the total data written, so they can only be filled
		/// in once writing has ended.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Close()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void Dispose(bool disposing)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Dispose()
		{
		}
	}
}
