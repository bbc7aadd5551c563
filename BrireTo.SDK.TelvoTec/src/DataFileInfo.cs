/*
 * Keeps what is known about one data file as plain settable state: where its data starts, how many
 * bad records it holds and the list of per-record infos; every accessor just reads or writes its
 * backing field, and NoInlining keeps each one a real call.
 */
using BrireTo.SDK.TelvoTec.Interface;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.TelvoTec
{
    public class DataFileInfo : IDataFileInfo
    {
        long _dataStart;
        public long DataStart
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _dataStart;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _dataStart = value;
            }
        }

        int _badRecordCount;
        public int BadRecordCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _badRecordCount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _badRecordCount = value;
            }
        }

        /// <summary>
        /// No list is created here, so RecordList stays null until a caller assigns one.
        /// </summary>
        IList<IDataRecordInfo> _recordList;
        public IList<IDataRecordInfo> RecordList
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _recordList;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _recordList = value;
            }
        }

    }
}
