using System;
using System.Runtime.CompilerServices;

using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.TelvoTec.Base;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.MetaData;
using BrireTo.SDK.TelvoTec.Helper;
using BrireTo.SDK.TelvoTec.Interface;

namespace BrireTo.SDK.TelvoTec
{
    public partial class HvmTranslator : TranslatorBase, ILDTranslator, IHvmTranslator
    {
        /// <summary>
        /// Bounds for the sample floats, fixed by the constructor at 0 to 100000.
        /// </summary>
        readonly float _meterMinFloatValue;
        public float MeterMinFloatValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _meterMinFloatValue;
            }
        }

        readonly float _meterMaxFloatValue;
        public float MeterMaxFloatValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _meterMaxFloatValue;
            }
        }

        protected readonly int SetupSize;
        protected readonly int RunTimeSize;
        protected readonly int FileNameLengthInBytes;
        protected readonly int FileNameIndex;
        protected readonly int LastSectionLength;
        protected readonly int RecordLength;
        protected readonly int RunTimeOffset;
        protected readonly int MaxDataSectionSize;
        protected readonly int BytesPerSample;
        protected readonly int FileRegisterOffset;
        /// <summary>
        /// The constructor leaves MachineName null and prevRecEndTime at default(DateTime).
        /// </summary>
        protected string MachineName;
        protected DateTime prevRecEndTime;
        /// <summary>
        /// Unlike the offsets above it is not readonly, so derived classes can change it after
        /// construction.
        /// </summary>
        protected int FileVersionOffset;

        /// <summary>
        /// The layout of a vibration meter's file that the reader reads (little-endian; times in
        /// seconds since 1970, UTC; text ASCII, NUL-padded):
        ///   setup, SetupSize bytes:
        ///     0   16  machine name (the model)
        ///     16   2  file version (FileVersionOffset), 1
        ///     18   2  file register, the meter's number of the file (FileRegisterOffset)
        ///     20  16  file name (FileNameIndex, FileNameLengthInBytes)
        ///     36  16  serial number
        ///     52   4  start time
        ///     56   4  run time in seconds (RunTimeOffset, RunTimeSize)
        ///     60   4  operating mode (0 hand-arm, 1 whole body)
        ///   data, up to MaxDataSectionSize bytes: the samples, RecordLength bytes each: the time,
        ///     then the floats of BytesPerSample bytes, in m/s^2, between MeterMinFloatValue and
        ///     MeterMaxFloatValue: X, Y, Z, sum, peak X, peak Y, peak Z; then the flags (bit 0 overload)
        ///   last section, LastSectionLength bytes: the stop time and the number of samples
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HvmTranslator()
        {
            SetupSize = 64;
            FileVersionOffset = 16;
            FileRegisterOffset = 18;
            FileNameIndex = 20;
            FileNameLengthInBytes = 16;
            RunTimeOffset = 56;
            RunTimeSize = 4;
            BytesPerSample = 4;
            // Time (4) plus seven floats (7 * 4) plus flags (4) gives 4 + 28 + 4 = 36 bytes per
            // sample.
            RecordLength = 4 + (7 * BytesPerSample) + 4;
            // Upper bound on the data section: 86400 samples of 36 bytes is 3,110,400 bytes.
            // Changing BytesPerSample changes both this and RecordLength.
            MaxDataSectionSize = 86400 * RecordLength;
            LastSectionLength = 8;
            _meterMinFloatValue = 0f;
            _meterMaxFloatValue = 100000f;
        }

    }
}
