/*
 * Presents a run of another stream's bytes, from a start offset for a given length, as a read-only
 * stream whose positions count from that start. The window keeps its own position and moves the
 * source to the matching absolute offset on each read, so several windows can share one source.
 * Writes and resizing throw. Disposal only marks the window, leaving the source open.
 */
using System.IO;
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.LorvaDex.Utilities
{
	/// <summary>   
	/// Represents a contiguous region of another stream as a stream
	/// of its own
	/// </summary>
	/// <seealso cref="Stream" />
	public partial class SubStream : Stream
	{
		private Stream _source;
		private long _start;
		private long _length;
		private long _position;
		private bool _isDisposed;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SubStream(Stream source, long start, long length)
		{
			_source = source;
			_start = start;
			_length = length;
		}

		public override bool CanRead { [MethodImpl(MethodImplOptions.NoInlining)] get => !_isDisposed && _source.CanRead; }
		public override bool CanSeek { [MethodImpl(MethodImplOptions.NoInlining)] get => !_isDisposed && _source.CanSeek; }
		/// <summary>
		/// The region is read-only.
		/// </summary>
		public override bool CanWrite { [MethodImpl(MethodImplOptions.NoInlining)] get => false; }
		public override long Length { [MethodImpl(MethodImplOptions.NoInlining)] get => _length; }
		public long Offset { [MethodImpl(MethodImplOptions.NoInlining)] get => _start; }
		public override int ReadTimeout { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		public override long Position
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _position; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// There is no bounds check here: a position at or past the end makes Read return
				// 0.
				_position = value;
			}
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Flush()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SetLength(long value)
		{
			throw new System.NotSupportedException();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Write(byte[] buffer, int offset, int count)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// The source is shared with the other regions of it, so it stays open.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			_isDisposed = true;
			base.Dispose(disposing);
		}

		/// <summary>
		/// Reads from the region, never past its end.
		/// </summary>
		public override int Read(byte[] buffer, int offset, int count)
		{
			// For example, with a length of 100, position 90 and a count of 50, at most 10 bytes
			// are read. At position 100 or beyond, 0 is returned.
			var left = _length - _position;
			if (left <= 0)
				return 0;
			// The source is repositioned on every read because other users of it may have moved
			// it, so the source must be seekable.
			_source.Position = _start + _position;
			var read = _source.Read(buffer, offset, (int)System.Math.Min(count, left));
			_position += read;
			return read;
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			switch (origin)
			{
				case SeekOrigin.Current: _position += offset; break;
				// Offsets from End count back from the window's length: Seek(-4, End) on a length
				// of 100 gives 96.
				case SeekOrigin.End: _position = _length + offset; break;
				default: _position = offset; break;
			}
			return _position;
		}
	}
}
