using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.TelvoTec.Interface;
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.TelvoTec
{
    public class DataRecordInfo : IDataRecordInfo
    {
        string _name;
        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _name;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _name = value;
            }
        }

        int ar;
        public int Index
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ar;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                ar = value;
            }
        }
        long at;
        public long StartPos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return at;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                at = value;
            }
        }

        long au;
        public long EndPos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return au;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                au = value;
            }
        }

        int av;
        public int Length
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return av;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                av = value;
            }
        }

        ILDRecord aw;
        public ILDRecord Record
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return aw;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                aw = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataRecordInfo(ILDRecord record)
        {
        }

    }

}
