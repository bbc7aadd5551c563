using System;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Description of one metric column: width, header, units, metric id and flags.
    /// </summary>
    public class X21MetricMeta
    {
        /// <summary>
        /// Get-only auto-property, so it can be assigned only in the constructor.
        /// </summary>
        public uint Length { [MethodImpl (MethodImplOptions.NoInlining)] get; }
        private readonly uint brx;

        /// <summary>
        /// Column, ColumnCount, MetricListIndex, Adjustable and DataType are write-only. The
        /// remaining members are get-only.
        /// </summary>
        public uint Column
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                bry = value;
            }
        }

        private uint bry;

        public string Header { [MethodImpl (MethodImplOptions.NoInlining)] get; }
        private readonly string brz;

        public bool IsMetric { [MethodImpl (MethodImplOptions.NoInlining)] get; }
        private readonly bool bsa;

        public MetricId Id { [MethodImpl (MethodImplOptions.NoInlining)] get; }
        private readonly MetricId bsb;

        public bool IsLinear { [MethodImpl (MethodImplOptions.NoInlining)] get; }
        private readonly bool bsc;

        public string Units { [MethodImpl (MethodImplOptions.NoInlining)] get; }
        private readonly string bsd;

        /// <summary>
        /// Number of columns this metric occupies. The constructor default is 1.
        /// </summary>
        public uint ColumnCount
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                bse = value;
            }
        }

        private uint bse;

        /// <summary>
        /// Signed, unlike the uint column fields.
        /// </summary>
        public int MetricListIndex
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                bsf = value;
            }
        }

        private int bsf;

        public bool Adjustable
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                bsg = value;
            }
        }


        private bool bsg;

        public Type DataType
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                bsh = value;
            }
        }


        private Type bsh;



        /// <summary>
        /// dataType defaults to null and columnCount to 1, so callers can omit both for a
        /// single-column metric.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        public X21MetricMeta (uint length, uint column, string header, MetricId id, bool isMetric, bool isLinear,
            string units, bool adjustable, Type dataType = null, uint columnCount = 1)
        {

        }
    }
}
