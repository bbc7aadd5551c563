/*
 * Describes one recorded sound clip and reads its sample bytes on demand from a stream it holds,
 * rather than keeping them in memory. A second class only collects the values of one measurement
 * interval. Both classes are filled through property setters, most of them write-only. For the
 * clip, DataStream, DataOffset and DataSize must all be set before Data returns the intended
 * bytes, because the getter reads all three on every call.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

using BrireTo.SDK.LorvaDex.Archive;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;

namespace BrireTo.SDK.LorvaDex.Legacy
{
    [Serializable]
    public partial class SoundRecord : IArchive
    {
        private int numSamples;
        private int type;
        private int sampleRate;
        private int numBitsPerSample;
        private int channels;
        private int preRecord;
        private int dataSize;
        private AudioFormat format;
        /// <summary>
        /// The stream is held, not owned: nothing here disposes it, and every read of Data moves
        /// its Position.
        /// </summary>
        private Stream dataStream;
        private long dataOffset;
        private int id;
        private float gain;

        /// <summary>
        /// NoInlining keeps each accessor a separate call that is never folded into its caller.
        /// </summary>
        public int NumSamples { [MethodImpl(MethodImplOptions.NoInlining)] get => numSamples; [MethodImpl(MethodImplOptions.NoInlining)] set => numSamples = value; }
        public int Type { [MethodImpl(MethodImplOptions.NoInlining)] set => type = value; }
        public int SampleRate { [MethodImpl(MethodImplOptions.NoInlining)] get => sampleRate; [MethodImpl(MethodImplOptions.NoInlining)] set => sampleRate = value; }
        public int NumBitsPerSample { [MethodImpl(MethodImplOptions.NoInlining)] get => numBitsPerSample; [MethodImpl(MethodImplOptions.NoInlining)] set => numBitsPerSample = value; }
        public int Channels { [MethodImpl(MethodImplOptions.NoInlining)] get => channels; [MethodImpl(MethodImplOptions.NoInlining)] set => channels = value; }
        /// <summary>
        /// Sets how many bytes Data reads. There is no getter, so the size can only be seen through
        /// the length of Data.
        /// </summary>
        public int DataSize { [MethodImpl(MethodImplOptions.NoInlining)] set => dataSize = value; }
        public int Id { [MethodImpl(MethodImplOptions.NoInlining)] set => id = value; }
        public AudioFormat Format { [MethodImpl(MethodImplOptions.NoInlining)] set => format = value; }
        public Stream DataStream { [MethodImpl(MethodImplOptions.NoInlining)] set => dataStream = value; }
        /// <summary>
        /// The DataSize bytes of samples at DataOffset of DataStream; null without a stream.
        /// </summary>
        public byte[] Data
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Without a stream there is nothing to read, so Data is null, as it is right after
                // the default constructor.
                if (dataStream == null)
                {
                    return null;
                }

                // Each call allocates a fresh array, so callers get their own copy. A negative
                // DataSize makes this allocation throw OverflowException, and zero yields an empty
                // array.
                var bytes = new byte[dataSize];
                // Setting Position needs a seekable stream; a non-seekable one throws
                // NotSupportedException here.
                dataStream.Position = dataOffset;
                // With throwOnEndOfStream false, ReadAtLeast keeps reading until the buffer is
                // full or the stream ends. It returns the count instead of throwing on a short
                // stream.
                int read = dataStream.ReadAtLeast(bytes, bytes.Length, false);
                // Short reads are trimmed. For example, DataSize 1000 at offset 200 of a 700-byte
                // stream reads 500 bytes, and a 500-byte copy is returned.
                return read == bytes.Length ? bytes : bytes[..read];
            }
        }
        /// <summary>
        /// Byte offset in DataStream where Data starts reading. It is applied as an absolute
        /// Position on every read, not relative to the stream's current position.
        /// </summary>
        public long DataOffset { [MethodImpl(MethodImplOptions.NoInlining)] set => dataOffset = value; }
        public int PreRecord { [MethodImpl(MethodImplOptions.NoInlining)] set => preRecord = value; }
        public float Gain { [MethodImpl(MethodImplOptions.NoInlining)] set => gain = value; }

        /// <summary>
        /// Leaves every field at its default, so Data returns null until DataStream is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public SoundRecord() {}

        [MethodImpl(MethodImplOptions.NoInlining)] public void Serialize(IArchive ar) { }

        [MethodImpl(MethodImplOptions.NoInlining)] public void Serialize(MfcArchive ar) { }

    } // class SoundRecord

    /// <summary>
    /// Holds the values of one measurement interval. Every member except the public Overloads field
    /// is write-only, so values go in through setters and nothing here reads them back.
    /// </summary>
    public class SpartanInterval
    {
        private MeasHistSpartan_t measHist;
        private uint flags;
        private long startTime;
        private float runTime;
        private float pauseTime;
        private long endTime;
        private uint srNumber;
        private float[] lweq;
        private float[] sel;
        private float[,] min;
        private long[,] minTime;
        private float[,] max;
        private long[,] maxTime;
        private float[,] lwteq;
        private float[] peak;
        private long[] peakTime;
        private float[] lnValues;
        private float[] twa;
        private float[] currentProfile;

        [MethodImpl(MethodImplOptions.NoInlining)] public SpartanInterval() { }

        public MeasHistSpartan_t MeasHist { [MethodImpl(MethodImplOptions.NoInlining)] set => measHist = value; }
        public uint Flags { [MethodImpl(MethodImplOptions.NoInlining)] set => flags = value; }
        public long StartTime { [MethodImpl(MethodImplOptions.NoInlining)] set => startTime = value; }
        public float RunTime { [MethodImpl(MethodImplOptions.NoInlining)] set => runTime = value; }
        public float PauseTime { [MethodImpl(MethodImplOptions.NoInlining)] set => pauseTime = value; }
        public long EndTime { [MethodImpl(MethodImplOptions.NoInlining)] set => endTime = value; }
        public uint SRNumber { [MethodImpl(MethodImplOptions.NoInlining)] set => srNumber = value; }
        /// <summary>
        /// Array setters keep the caller's reference rather than a copy, so later changes the
        /// caller makes to the array are seen through this object.
        /// </summary>
        public float[] Lweq { [MethodImpl(MethodImplOptions.NoInlining)] set => lweq = value; }
        public float[] SEL { [MethodImpl(MethodImplOptions.NoInlining)] set => sel = value; }
        public float[,] Min { [MethodImpl(MethodImplOptions.NoInlining)] set => min = value; }
        public long[,] MinTime { [MethodImpl(MethodImplOptions.NoInlining)] set => minTime = value; }
        public float[,] Max { [MethodImpl(MethodImplOptions.NoInlining)] set => max = value; }
        public long[,] MaxTime { [MethodImpl(MethodImplOptions.NoInlining)] set => maxTime = value; }
        public float[,] Lwteq { [MethodImpl(MethodImplOptions.NoInlining)] set => lwteq = value; }
        public float[] Peak { [MethodImpl(MethodImplOptions.NoInlining)] set => peak = value; }
        public long[] PeakTime { [MethodImpl(MethodImplOptions.NoInlining)] set => peakTime = value; }
        public float[] LnValues { [MethodImpl(MethodImplOptions.NoInlining)] set => lnValues = value; }
        public float[] TWA { [MethodImpl(MethodImplOptions.NoInlining)] set => twa = value; }
        public float[] CurrentProfile { [MethodImpl(MethodImplOptions.NoInlining)] set => currentProfile = value; }

        /// <summary>
        /// Unlike the other members, this is a public field rather than a setter-only property, so
        /// callers can read it as well as assign it.
        /// </summary>
        public OverloadSpartan_t Overloads;
        private int numOba;
        private bool isInitialized;
        public int NumOba { [MethodImpl(MethodImplOptions.NoInlining)] set => numOba = value; }
        public bool IsInitialized { [MethodImpl(MethodImplOptions.NoInlining)] set => isInitialized = value; }

    } // class SpartanInterval
}
