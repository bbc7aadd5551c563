using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    /// <summary>
    /// Class ConcatenatedStream.
    /// Implements the <see cref="System.IO.Stream" />
    /// Implements the <see cref="System.Collections.Generic.IList{System.IO.Stream}" />
    /// Implements the <see cref="System.Collections.Generic.ICollection{System.IO.Stream}" />
    /// Implements the <see cref="System.Collections.Generic.IEnumerable{System.IO.Stream}" />
    /// Implements the <see cref="System.Collections.IEnumerable" />
    /// </summary>
    /// <seealso cref="System.IO.Stream" />
    /// <seealso cref="System.Collections.Generic.IList{System.IO.Stream}" />
    /// <seealso cref="System.Collections.Generic.ICollection{System.IO.Stream}" />
    /// <seealso cref="System.Collections.Generic.IEnumerable{System.IO.Stream}" />
    /// <seealso cref="System.Collections.IEnumerable" />
    public class ConcatenatedStream : Stream, IList<Stream>
    {
        /// <summary>
        /// The streams
        /// </summary>
        List<Stream> _streams;
        /// <summary>
        /// The length
        /// </summary>
        long _length;
        /// <summary>
        /// The writable
        /// </summary>
        bool _writable;
        /// <summary>
        /// The position
        /// </summary>
        long _position;
        /// <summary>
        /// The current stream
        /// </summary>
        int _currentStream;
        /// <summary>
        /// To detect redundant calls
        /// </summary>
        bool _isDisposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConcatenatedStream" /> class.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public ConcatenatedStream()
        {            
        }

        /// <summary>
        /// Gets or sets the <see cref="Stream" /> with the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <value>The <see cref="Stream" />.</value>
        public Stream this[int index]
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return _streams[index]; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// When overridden in a derived class, gets a value indicating whether the current stream supports reading.
        /// </summary>
        /// <value><c>true</c> if this instance can read; otherwise, <c>false</c>.</value>
        public override bool CanRead
        {
            // CanRead is a get-only auto-property, so its value is decided at construction.
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get;
        }

        /// <summary>
        /// When overridden in a derived class, gets a value indicating whether the current stream supports seeking.
        /// </summary>
        /// <value><c>true</c> if this instance can seek; otherwise, <c>false</c>.</value>
        public override bool CanSeek
        {
            // CanSeek is a get-only auto-property, so its value is decided at construction.
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get;
        }

        /// <summary>
        /// When overridden in a derived class, gets a value indicating whether the current stream supports writing.
        /// </summary>
        /// <value><c>true</c> if this instance can write; otherwise, <c>false</c>.</value>
        public override bool CanWrite
        {
            // CanWrite is a get-only auto-property, and Write documents an
            // InvalidOperationException when writing is not supported.
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get;
        }

        /// <summary>
        /// When overridden in a derived class, gets the length in bytes of the stream.
        /// </summary>
        /// <value>The length.</value>
        public override long Length
        {
            // Length is a get-only auto-property, so its value is decided at construction rather
            // than summed from the streams on each read.
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get;
        }

        /// <summary>
        /// When overridden in a derived class, gets or sets the position within the current stream.
        /// </summary>
        /// <value>The position.</value>
        public override long Position
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return _position; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { _position = value; }
        }

        /// <summary>
        /// Gets the number of elements contained in the <see cref="ICollection{T}" />.
        /// </summary>
        /// <value>The count.</value>
        public int Count
        {
            // Count is a get-only auto-property, so its value is decided at construction.
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get;
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="ICollection{T}" /> is read-only.
        /// </summary>
        /// <value><c>true</c> if this instance is read only; otherwise, <c>false</c>.</value>
        public bool IsReadOnly
        {
            // IsReadOnly is a get-only auto-property, so its value is decided at construction.
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get;
        }

        /// <summary>
        /// Adds the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void Add(Stream item)
        {
        }

        /// <summary>
        /// Adds the specified buffer.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void Add(byte[] buffer)
        {
        }

        /// <summary>
        /// Removes all items from the <see cref="ICollection{T}" />.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void Clear()
        {
        }

        /// <summary>
        /// Copies to.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="arrayIndex">Index of the array.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void CopyTo(Stream[] array, int arrayIndex)
        {
        }

        /// <summary>
        /// Inserts the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="item">The item.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void Insert(int index, Stream item)
        {
        }

        /// <summary>
        /// Inserts the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="buffer">The buffer.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void Insert(int index, byte[] buffer)
        {
        }

        /// <summary>
        /// Removes at.
        /// </summary>
        /// <param name="index">The index.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void RemoveAt(int index)
        {
        }

        /// <summary>
        /// When overridden in a derived class, sets the length of the current stream.
        /// </summary>
        /// <param name="value">The desired length of the current stream in bytes.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override void SetLength(long value)
        {
        }

        /// <summary>
        /// When overridden in a derived class, writes a sequence of bytes to the current stream and advances the current position within this stream by the number of bytes written.
        /// </summary>
        /// <param name="buffer">An array of bytes. This method copies <paramref name="count" /> bytes from <paramref name="buffer" /> to the current stream.</param>
        /// <param name="offset">The zero-based byte offset in <paramref name="buffer" /> at which to begin copying bytes to the current stream.</param>
        /// <param name="count">The number of bytes to be written to the current stream.</param>
        /// <exception cref="InvalidOperationException">Stream can't write, check CanWrite</exception>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override void Write(byte[] buffer, int offset, int count)
        {
        }

        /// <summary>
        /// When overridden in a derived class, clears all buffers for this stream and causes any buffered data to be written to the underlying device.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override void Flush()
        {
        }

        /// <summary>
        /// Recalculates this instance.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void Recalculate()
        {
        }

        /// <summary>
        /// Releases the unmanaged resources used by the 
        /// <see
        ///     cref="T:System.IO.Stream" />
        /// and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged 
        /// resources; false to release only unmanaged resources.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Reads from the joined streams, from the current position on, across the stream borders.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            var total = 0;
            long start = 0;
            foreach (var stream in _streams ?? new List<Stream>())
            {
                var end = start + stream.Length;
                if (count > 0 && _position < end)
                {
                    stream.Position = _position - start;
                    var read = stream.Read(buffer, offset, (int)Math.Min(count, end - _position));
                    if (read == 0)
                        break;
                    _position += read;
                    offset += read;
                    count -= read;
                    total += read;
                }
                start = end;
            }
            return total;
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            switch (origin)
            {
                case SeekOrigin.Current: _position += offset; break;
                case SeekOrigin.End: _position = Length + offset; break;
                default: _position = offset; break;
            }
            return _position;
        }

        public bool Contains(Stream item) => _streams != null && _streams.Contains(item);

        public int IndexOf(Stream item) => _streams == null ? -1 : _streams.IndexOf(item);

        public bool Remove(Stream item) => _streams != null && _streams.Remove(item);

        public IEnumerator<Stream> GetEnumerator() => (_streams ?? new List<Stream>()).GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
