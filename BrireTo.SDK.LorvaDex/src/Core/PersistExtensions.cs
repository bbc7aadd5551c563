using System;
using System.Buffers.Binary;

namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Reads little-endian values from a meter record buffer and moves the index past each value
    /// read.
    /// </summary>
    public static class PersistExtensions
    {
        private const int UINT16_SIZE = 2;
        private const int INT32_SIZE = 4;
        private const int FLOAT_SIZE = 4;

        /// <summary>
        /// Reads a UInt16. With optional set, a buffer too short for the value gives 0, leaves
        /// index where it was and returns false instead of throwing.
        /// </summary>
        public static bool ReadUInt16(byte[] data, ref int index, out ushort value, bool optional = false)
        {
            if (!HasRoom(data, index, UINT16_SIZE, optional))
            {
                value = 0;
                return false;
            }
            value = BinaryPrimitives.ReadUInt16LittleEndian(new ReadOnlySpan<byte>(data, index, UINT16_SIZE));
            index += UINT16_SIZE;
            return true;
        }

        /// <summary>
        /// Reads a UInt32. With optional set, a buffer too short for the value gives 0, leaves
        /// index where it was and returns false instead of throwing.
        /// </summary>
        public static bool ReadUInt32(byte[] data, ref int index, out uint value, bool optional = false)
        {
            if (!HasRoom(data, index, INT32_SIZE, optional))
            {
                value = 0;
                return false;
            }
            value = BinaryPrimitives.ReadUInt32LittleEndian(new ReadOnlySpan<byte>(data, index, INT32_SIZE));
            index += INT32_SIZE;
            return true;
        }

        /// <summary>
        /// Reads an Int32 and returns it.
        /// </summary>
        public static int ReadInt32(byte[] data, ref int index)
        {
            HasRoom(data, index, INT32_SIZE, false);
            var value = BinaryPrimitives.ReadInt32LittleEndian(new ReadOnlySpan<byte>(data, index, INT32_SIZE));
            index += INT32_SIZE;
            return value;
        }

        /// <summary>
        /// Reads a single-precision float. With optional set, a buffer too short for the value
        /// gives SPLConstants.INVALID_MEAS_FLOAT, leaves index where it was and returns false.
        /// </summary>
        public static bool ReadFloat(byte[] data, ref int index, out float value, bool optional = false)
        {
            if (!HasRoom(data, index, FLOAT_SIZE, optional))
            {
                value = SPLConstants.INVALID_MEAS_FLOAT;
                return false;
            }
            value = BitConverter.Int32BitsToSingle(BinaryPrimitives.ReadInt32LittleEndian(new ReadOnlySpan<byte>(data, index, FLOAT_SIZE)));
            index += FLOAT_SIZE;
            return true;
        }

        /// <summary>
        /// Reads a level stored as a signed Int32 in thousandths of a dB; divide by 1000 for dB.
        /// </summary>
        public static int ReadXdB(this byte[] data, ref int index)
        {
            return ReadInt32(data, ref index);
        }

        private static bool HasRoom(byte[] data, int index, int size, bool optional)
        {
            if (data != null && index >= 0 && index + size <= data.Length)
            {
                return true;
            }
            if (optional)
            {
                return false;
            }
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }
            throw new ArgumentOutOfRangeException(nameof(index), index,
                $"Reading {size} bytes at {index} runs past the end of a {data.Length}-byte buffer.");
        }
    }
}
