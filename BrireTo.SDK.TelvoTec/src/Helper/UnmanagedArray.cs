using System;
using System.Runtime.InteropServices;

namespace BrireTo.SDK.TelvoTec.Helper
{
    /// <summary>
    /// A buffer of plain values that a stream reads into (it converts to its T[]) and whose bytes
    /// can be read back as marshalled structures.
    /// </summary>
    public sealed class UnmanagedArray<T> where T : unmanaged
    {
        private readonly T[] _items;

        public UnmanagedArray(int length)
        {
            if (length < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(length));
            }

            _items = new T[length];
        }

        public int Length => _items.Length;

        public T this[int index]
        {
            get => _items[index];
            set => _items[index] = value;
        }

        /// <summary>
        /// The buffer itself, so what is written into the array lands in the buffer.
        /// </summary>
        public static implicit operator T[](UnmanagedArray<T> array)
        {
            return array?._items;
        }

        /// <summary>
        /// The buffer's bytes read as consecutive structures TOut; bytes left over after the last
        /// whole structure are ignored.
        /// </summary>
        public TOut[] Convert<TOut>()
        {
            var size = Marshal.SizeOf<TOut>();
            var byteCount = (long)_items.Length * Marshal.SizeOf<T>();
            var count = (int)(byteCount / size);
            var result = new TOut[count];
            var handle = GCHandle.Alloc(_items, GCHandleType.Pinned);
            try
            {
                var start = handle.AddrOfPinnedObject();
                for (var i = 0; i < count; i++)
                {
                    result[i] = Marshal.PtrToStructure<TOut>(IntPtr.Add(start, i * size));
                }
            }
            finally
            {
                handle.Free();
            }

            return result;
        }
    }
}
