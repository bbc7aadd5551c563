/*
 * Describes one metric column: its length, column position and column count, header, MetricId, the
 * IsMetric and IsLinear flags, units, adjustability and data type. Length, Header, IsMetric, Id,
 * IsLinear and Units are get-only, so they are fixed once the object is constructed. Column,
 * ColumnCount, MetricListIndex, Adjustable and DataType are write-only setters that store into
 * private fields.
 */
using System;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace BrireTo.SDK.LorvaDex.Core
{
    public class X21MetricMeta
    {
        public uint Length { [MethodImpl (MethodImplOptions.NoInlining)] get; }
        private readonly uint _length;

        public uint Column
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                _column = value;
            }
        }

        private uint _column;

        public string Header { [MethodImpl (MethodImplOptions.NoInlining)] get; }
        private readonly string _header;

        public bool IsMetric { [MethodImpl (MethodImplOptions.NoInlining)] get; }
        private readonly bool _isMetric;

        public MetricId Id { [MethodImpl (MethodImplOptions.NoInlining)] get; }
        private readonly MetricId _id;

        public bool IsLinear { [MethodImpl (MethodImplOptions.NoInlining)] get; }
        private readonly bool _isLinear;

        public string Units { [MethodImpl (MethodImplOptions.NoInlining)] get; }
        private readonly string _units;

        public uint ColumnCount
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                _columnCount = value;
            }
        }

        private uint _columnCount;

        /// <summary>
        /// MetricListIndex is a signed int, while Column and ColumnCount are uints.
        /// </summary>
        public int MetricListIndex
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                _metricListIndex = value;
            }
        }

        private int _metricListIndex;

        public bool Adjustable
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                _adjustable = value;
            }
        }


        private bool _adjustable;

        public Type DataType
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                _dataType = value;
            }
        }


        private Type _dataType;



        /// <summary>
        /// The constructor takes id before isMetric, which differs from the property order.
        /// dataType defaults to null and columnCount to 1, so callers can omit both. Because
        /// optional parameters must come last, any new required parameter has to go before
        /// dataType.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        public X21MetricMeta (uint length, uint column, string header, MetricId id, bool isMetric, bool isLinear,
            string units, bool adjustable, Type dataType = null, uint columnCount = 1)
        {

        }
    }
}
