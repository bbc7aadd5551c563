/*
 * Marker record with text content, an int row and column, a worksheet name and two timestamps: a
 * uint UnixTimeStamp and a ulong UnixTimeStampMs. One constructor copies another marker and the
 * other takes each value directly. Both assign through the public auto-properties.
 */
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.LorvaDex.MetaData
{
    public class MarkerInfo : IMarkerInfo
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MarkerInfo()
        {
        }

        /// <summary>
        /// A null src throws NullReferenceException on the first read. The copied strings are
        /// immutable and the other members are value types, so the copy shares nothing that can
        /// change under it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MarkerInfo(MarkerInfo src)
        { 
            {
                Content = src.Content;
                Row = src.Row;
                Column = src.Column;
                UnixTimeStamp = src.UnixTimeStamp;
                UnixTimeStampMs = src.UnixTimeStampMs;
                Worksheet = src.Worksheet;
            }
        }
        
        /// <summary>
        /// timeStamp is stored as UnixTimeStamp and timeStampMs as UnixTimeStampMs, each exactly as
        /// given; neither is computed from or checked against the other.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MarkerInfo(string content, int row, int column, uint timeStamp, ulong timeStampMs, string worksheet)
        { 
            {
                Content = content;
                Row = row;
                Column = column;
                UnixTimeStamp = timeStamp;
                UnixTimeStampMs = timeStampMs;
                Worksheet = worksheet;
            }
        }

        private string _content;

        public string Content
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        private int _row;

        public int Row
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        private int _column;

        public int Column
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        /// <summary>
        /// UnixTimeStamp is a uint while UnixTimeStampMs is a ulong, so the two stamps have
        /// different ranges, with at most 4,294,967,295 for the first.
        /// </summary>
        private uint _unixTimeStamp;

        public uint UnixTimeStamp
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        private ulong _unixTimeStampMs;

        public ulong UnixTimeStampMs
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        private string _worksheet;

        public string Worksheet
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }
    }
}
