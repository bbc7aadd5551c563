/*
 * Describes one record of a data file: its name, its index, the byte positions where it starts and
 * ends, its length and the ILDRecord it carries; each property only stores a value set from
 * outside, with no check between them and nothing computed.
 */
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

        /// <summary>
        /// Index and Name are kept exactly as given, so duplicate names or indexes, or a negative
        /// index, are not rejected here.
        /// </summary>
        int _index;
        public int Index
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _index;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _index = value;
            }
        }
        /// <summary>
        /// StartPos and EndPos are long, so positions past the int range of about 2 GB fit, while
        /// Length is an int; nothing ties Length to EndPos minus StartPos, so a caller changing one
        /// must update the others itself.
        /// </summary>
        long _startPos;
        public long StartPos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _startPos;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _startPos = value;
            }
        }

        long _endPos;
        public long EndPos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _endPos;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _endPos = value;
            }
        }

        int _length;
        public int Length
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _length;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _length = value;
            }
        }

        ILDRecord _record;
        public ILDRecord Record
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _record;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _record = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataRecordInfo(ILDRecord record)
        {
        }

    }

}
