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
        protected string MachineName;
        protected DateTime prevRecEndTime;
        protected int FileVersionOffset;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HvmTranslator()
        {
        }

    }
}
