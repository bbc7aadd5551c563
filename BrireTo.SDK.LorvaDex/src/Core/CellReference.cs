/*
 * Stores a cell position as a row plus either a letter column or a numeric column, filled by one
 * of two constructors through set-only properties.
 */
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.LorvaDex.Core
{
    public class CellReference
    {
        private string _alphaColumn;
        private int _numColumn;
        private int _numRow;

        public string AlphaColumn { [MethodImpl(MethodImplOptions.NoInlining)] set { _alphaColumn = value; } }
        public int NumColumn { [MethodImpl(MethodImplOptions.NoInlining)] set { _numColumn = value; } }
        public int NumRow { [MethodImpl(MethodImplOptions.NoInlining)] set { _numRow = value; } }

        /// <summary>
        /// Sets only the letter column and row, so NumColumn stays 0; nothing converts the letters
        /// to the numeric form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CellReference(string col, int row)
        {
            AlphaColumn = col;
            NumRow = row;
        }
        /// <summary>
        /// Sets only the numeric column and row, leaving AlphaColumn null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CellReference(int col, int row)
        {
            NumColumn = col;
            NumRow = row;
        }
    }
}
