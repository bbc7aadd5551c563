using System;
using System.Runtime.InteropServices;

namespace BrireTo.SDK.TelvoTec.Helper
{
    /// <summary>
    /// Reads the binary blocks of a sound level meter record out of its bytes.
    /// </summary>
    public static class IOHelper
    {
        /// <summary>
        /// Size of a block header: the block length (int) at 0, the 16-bit tag at
        /// FileUtilities.Tag_Offset and the 16-bit block version after it, then reserved bytes.
        /// </summary>
        public const int BLK_SIZE = 16;

        /// <summary>
        /// The structure T laid out at offset in data.
        /// </summary>
        public static T BytesToStruct<T>(byte[] data, long offset)
        {
            var size = Marshal.SizeOf<T>();
            CheckRange(data, offset, size);
            var handle = GCHandle.Alloc(data, GCHandleType.Pinned);
            try
            {
                return Marshal.PtrToStructure<T>(IntPtr.Add(handle.AddrOfPinnedObject(), (int)offset));
            }
            finally
            {
                handle.Free();
            }
        }

        /// <summary>
        /// count structures T laid out one after another from offset in data.
        /// </summary>
        public static T[] BytesToStructArray<T>(byte[] data, long offset, int count)
        {
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(count));
            }

            var size = Marshal.SizeOf<T>();
            CheckRange(data, offset, (long)size * count);
            var items = new T[count];
            var handle = GCHandle.Alloc(data, GCHandleType.Pinned);
            try
            {
                var start = handle.AddrOfPinnedObject();
                for (var i = 0; i < count; i++)
                {
                    items[i] = Marshal.PtrToStructure<T>(IntPtr.Add(start, (int)(offset + (long)i * size)));
                }
            }
            finally
            {
                handle.Free();
            }

            return items;
        }

        /// <summary>
        /// The block header at offset in data: position, length, tag and version of the block, and
        /// where its data starts and ends.
        /// </summary>
        public static BlockInfo ReadBlockInfo(byte[] data, long offset)
        {
            CheckRange(data, offset, BLK_SIZE);
            var len = BitConverter.ToInt32(data, (int)offset);
            var tag = BitConverter.ToUInt16(data, (int)offset + FileUtilities.Tag_Offset);
            var ver = BitConverter.ToUInt16(data, (int)offset + FileUtilities.Tag_Offset + sizeof(ushort));
            return new BlockInfo
            {
                pos = offset,
                start = offset,
                tag = tag,
                type = BlockHeader.MapTagBackwardsFromTar(tag),
                len = len,
                dataLen = len,
                ver = ver,
                dataStart = offset + BLK_SIZE,
                boundary = offset + BLK_SIZE + len
            };
        }

        private static void CheckRange(byte[] data, long offset, long length)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            if (offset < 0 || length < 0 || offset + length > data.Length)
            {
                throw new ArgumentOutOfRangeException(nameof(offset),
                    $"{length} bytes at {offset} lie outside the {data.Length} bytes of the record.");
            }
        }
    }
}
