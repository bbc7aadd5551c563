using BrireTo.SDK.TelvoTec.Interface;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.TelvoTec
{
    public class DataFileInfo : IDataFileInfo
    {
        long ao;
        public long DataStart
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ao;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                ao = value;
            }
        }

        int ap;
        public int BadRecordCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ap;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                ap = value;
            }
        }

        IList<IDataRecordInfo> aq;
        public IList<IDataRecordInfo> RecordList
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return aq;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                aq = value;
            }
        }

    }
}
