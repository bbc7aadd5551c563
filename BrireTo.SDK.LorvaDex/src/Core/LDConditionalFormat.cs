/*
 * Describes one conditional format entry: an id, first and last row and column bounds, two float
 * values and a FormatType, each written through a set-only property.
 */
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.LorvaDex.Core
{
    public class LDConditionalFormat
    {
        private int _id;
        /// <summary>
        /// No check orders the bounds, so a RowFirst above RowLast, or a ColFirst above ColLast, is
        /// stored exactly as given.
        /// </summary>
        private int _rowFirst;
        private int _rowLast;
        private int _colFirst;
        private int _colLast;
        private float _valOne;
        private float _valTwo;
        private FormatType _fmtId;

        public int Id { [MethodImpl(MethodImplOptions.NoInlining)] set { _id = value; } }
        public int RowFirst { [MethodImpl(MethodImplOptions.NoInlining)] set { _rowFirst = value; } }
        public int RowLast { [MethodImpl(MethodImplOptions.NoInlining)] set { _rowLast = value; } }
        public int ColFirst { [MethodImpl(MethodImplOptions.NoInlining)] set { _colFirst = value; } }
        public int ColLast { [MethodImpl(MethodImplOptions.NoInlining)] set { _colLast = value; } }

        public float ValOne { [MethodImpl(MethodImplOptions.NoInlining)] set { _valOne = value; } }
        public float ValTwo { [MethodImpl(MethodImplOptions.NoInlining)] set { _valTwo = value; } }

        public FormatType fmtId { [MethodImpl(MethodImplOptions.NoInlining)] set { _fmtId = value; } }
        /// <summary>
        /// A new instance has every bound and value at 0 and _fmtId at the FormatType value for 0.
        /// </summary>
        public LDConditionalFormat() { }
    }
}
