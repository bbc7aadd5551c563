using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.LorvaDex.Core
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class EnumAlternateAttribute : Attribute
    {
        public int Value;
        public bool Visible;
        public MeterType[] MeterTypes;
        public string Version;
        /// <summary>
        /// Which text of the member the alternate stands for.
        /// </summary>
        public DisplayStringType DisplayStringType;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EnumAlternateAttribute(string version = "0.0", int value = 0, bool visible = true, params MeterType[] meterTypes)
        {
            Version = version;
            Value = value;
            Visible = visible;
            MeterTypes = meterTypes;
        }
    }

    [Serializable]
    public class SessionLogEntry_t
    {
        private UInt32 _timestamp;
        private string _type;
        private string _cause;
        private Int32 _number;
        private SpartanSLogType _typeId;
        private SpartanSLogCause _causeId;

        private const Int32 SESSION_LOG_ENTRY_SIZE = 8;

        // Offsets
        private const Int32 TimeStampOffset = 0; // int
        private const Int32 TypeIdOffset = 4; // short
        private const Int32 CauseOrSRecNumOffset = 6; // short

        #region Properties
        public UInt32 Timestamp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _timestamp; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _timestamp = value; }
        }

        public string Type
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _type = value; }
        }

        public string Cause
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _cause = value; }
        }

        public Int32 Number
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _number = value; }
        }

        public SpartanSLogType TypeId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _typeId = value; }
        }

        public SpartanSLogCause CauseId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _causeId = value; }
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SessionLogEntry_t(byte[] entry)
        {
            
        }
    };

    [Serializable]
    public class TimeHistoryEntry_t
    {
        #region field inits
        // Base data
        public List<float> X21MetricsList = new List<float>();
        // Variable length

        public ListWithDefault<string> X21SpecialList = new ListWithDefault<string>();

        private const Int32 TIME_HISTORY_ENTRY_SIZE = 18; // base class

        private const Int32 STOP_RECORD_SIZE = 8; // base class

        #region Record Meta/Active

        // Structured active metrics

        private UInt32 _timestamp;
        private ulong _timestampMs;
        private UInt32? _tms;
        private TimeHistoryFlags _flags;

        #endregion

        #region Record Active

        public Single Laeq = SPLConstants.INVALID_MEAS_FLOAT;
        public Single Lceq = SPLConstants.INVALID_MEAS_FLOAT;
        public Single LasMax = SPLConstants.INVALID_MEAS_FLOAT;
        public Single LafMax = SPLConstants.INVALID_MEAS_FLOAT;
        public Single Lcpk = SPLConstants.INVALID_MEAS_FLOAT;
        public Single Lzpk = SPLConstants.INVALID_MEAS_FLOAT;
        public Single Twa3 = SPLConstants.INVALID_MEAS_FLOAT;
        public Single Twa5 = SPLConstants.INVALID_MEAS_FLOAT;
        public Single LasMin = SPLConstants.INVALID_MEAS_FLOAT;
        public Single LafMin = SPLConstants.INVALID_MEAS_FLOAT;
        public Single LaiMin = SPLConstants.INVALID_MEAS_FLOAT;
        public Single LaiMax = SPLConstants.INVALID_MEAS_FLOAT;
        public Single Lapk = SPLConstants.INVALID_MEAS_FLOAT;
        public Single LcsMin = SPLConstants.INVALID_MEAS_FLOAT;
        public Single LcsMax = SPLConstants.INVALID_MEAS_FLOAT;
        public Single LcfMin = SPLConstants.INVALID_MEAS_FLOAT;
        public Single LcfMax = SPLConstants.INVALID_MEAS_FLOAT;
        public Single LciMin = SPLConstants.INVALID_MEAS_FLOAT;
        public Single LciMax = SPLConstants.INVALID_MEAS_FLOAT;
        public Single Lzeq = SPLConstants.INVALID_MEAS_FLOAT;
        public Single IntTemp = SPLConstants.INVALID_MEAS_FLOAT;
        public Single GaugeTemp = SPLConstants.INVALID_MEAS_FLOAT;
        public Single BattVolt = SPLConstants.INVALID_MEAS_FLOAT;
        public Single BattPerc = SPLConstants.INVALID_MEAS_FLOAT;
        public Single PowerSource = SPLConstants.INVALID_MEAS_FLOAT;
        public Single AvgCurrent = SPLConstants.INVALID_MEAS_FLOAT;
        public Single EstimatedTime = SPLConstants.INVALID_MEAS_FLOAT;

        public Single[] Oba11 = SPLConstants.InvalidOba();
        public Single[] Oba13 = SPLConstants.InvalidOba();

        // optional
        public Single[] ObaOctaveMin = SPLConstants.InvalidOba();
        public Single[] ObaOctaveMax = SPLConstants.InvalidOba();
        public Single[] ObaThirdMin = SPLConstants.InvalidOba();
        public Single[] ObaThirdMax = SPLConstants.InvalidOba();

        public Single LzsMin = SPLConstants.INVALID_MEAS_FLOAT;
        public Single LzsMax = SPLConstants.INVALID_MEAS_FLOAT;
        public Single LzfMin = SPLConstants.INVALID_MEAS_FLOAT;
        public Single LzfMax = SPLConstants.INVALID_MEAS_FLOAT;
        public Single LziMin = SPLConstants.INVALID_MEAS_FLOAT;
        public Single LziMax = SPLConstants.INVALID_MEAS_FLOAT;

        public Single ExternalVolts = SPLConstants.INVALID_MEAS_FLOAT;

        public bool exclude = false; // Whether or not to include this row
        public Single offset = 0;
        #endregion

        #region Record Active, block-file names

        // Seconds the entry covers
        public UInt32 runLength = 0;

        // Ln levels of the entry
        public Single LYN22 = SPLConstants.INVALID_MEAS_FLOAT;
        public Single LYN57 = SPLConstants.INVALID_MEAS_FLOAT;
        public Single LYN85 = SPLConstants.INVALID_MEAS_FLOAT;

        // Time weighted averages at high, medium and low resolution
        public Single HI_RES = SPLConstants.INVALID_MEAS_FLOAT;
        public Single MED_RES = SPLConstants.INVALID_MEAS_FLOAT;
        public Single LOW_RES = SPLConstants.INVALID_MEAS_FLOAT;

        public Single TWA_DOSE = SPLConstants.INVALID_MEAS_FLOAT;
        public Single PEL_DOSE = SPLConstants.INVALID_MEAS_FLOAT;
        public Single BACKGROUND = SPLConstants.INVALID_MEAS_FLOAT;
        public Single PSPL = SPLConstants.INVALID_MEAS_FLOAT;

        /// <summary>
        /// Start of the entry in seconds: the entry's timestamp.
        /// </summary>
        public UInt32 startTime => Timestamp;

        // The same metrics under the names the block files use; each reads the field above.
        public Single LAeq => Laeq;
        public Single LZeq => Lzeq;
        public Single LCeq => Lceq;
        public Single LAPK => Lapk;
        public Single LCPK => Lcpk;
        public Single LZPK => Lzpk;

        /// <summary>
        /// Slow A level of the entry: the highest slow A level the entry logged.
        /// </summary>
        public Single LAS => LasMax;

        /// <summary>
        /// Fast C level of the entry: the highest fast C level the entry logged.
        /// </summary>
        public Single LCF => LcfMax;

        /// <summary>
        /// Fast Z level of the entry: the highest fast Z level the entry logged.
        /// </summary>
        public Single LZF => LzfMax;

        #endregion

        #endregion

        #region Properties
        public UInt32 Timestamp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _timestamp; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _timestamp = value; }
        }

        public ulong TimestampMs
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _timestampMs; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { _timestampMs = value; }
        }

        public UInt32? Tms
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _tms = value; }
        }

        public TimeHistoryFlags Flags
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _flags = value; }
        }

        #endregion

        #region Sorting

        private static readonly X21MetricMetaComparer s_comparer = new X21MetricMetaComparer();

        private class X21MetricMetaComparer : Comparer<X21MetricMeta>
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public X21MetricMetaComparer()
            {
            }

            public override int Compare(X21MetricMeta x, X21MetricMeta y)
            {
                return Comparer<X21MetricMeta>.Default.Compare(x, y);
            }
        }
        #endregion

        static TimeHistoryEntry_t()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TimeHistoryEntry_t(
            UInt32 recTimestamp,
            byte[] data,
            IList<X21MetricMeta> metaList
        )
        {
            int index = 0;
            PersistExtensions.ReadUInt32( data, ref index, out UInt32 flags );
            Timestamp = recTimestamp;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TimeHistoryEntry_t()
        {

        }

        // For Stop and final Release 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TimeHistoryEntry_t(
            UInt32 recTimestamp,
            byte[] data,
            bool isStop,
            IList<X21MetricMeta> metaList,
            int index = 0 )
        {
            const int INT32_SIZE = 4;
            // Record data
            PersistExtensions.ReadUInt32( data, ref index, out UInt32 flags );
            Timestamp = recTimestamp;

            // Skip past the unused space from the data array
            index += INT32_SIZE;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TimeHistoryEntry_t(
            UInt32 recTimestamp,
            Byte[] data,
            IList<X21MetricMeta> metaList,
            TimeHistoryFlags thFlags,
            bool isStopOrPause,
            UInt32 fileVersion,
            bool tmsEnabled = false,
            UInt32 tmsVal = 0,
            int index = 2
            )
        {
            const int UINT16_SIZE = 2;
            const int INT32_SIZE = 4;

            bool mx21File = fileVersion == SpartanConstants.Mx21THVersion;
            var ninetyTwoBitFlagsSize = mx21File ? INT32_SIZE : UINT16_SIZE;
            if( tmsEnabled )
            {
                PersistExtensions.ReadUInt32(data, ref index, out uint timestampMs );
                sbyte hours = (sbyte)( timestampMs / (3600 * 1000) % 24);
                uint timestamp = (uint)(recTimestamp - (hours * 3600)); // Convert the time info in the filename to midnight
                Timestamp = timestamp;
                TimestampMs = timestampMs;
#if DEBUG
                ThrowIfBad( "timestamp and tms don't match at all -- both should be valid in the same record" );
#endif
                Tms = tmsVal;
#if DEBUG
                ThrowIfBad( "timestamp and tms don't match at all -- both should be valid in the same record" );
#endif
            }
            else
            {
                Timestamp = recTimestamp;
#if DEBUG
                ThrowIfBad( "tms bad" );
#endif
            }

            // Variable Part
            // Variable length
            var hasFlags = ( ninetyTwoBitFlagsSize == INT32_SIZE && index + ninetyTwoBitFlagsSize <= data.Length ) || ( ninetyTwoBitFlagsSize == UINT16_SIZE && index + ninetyTwoBitFlagsSize + 2 <= data.Length );
            X19TLV.ShowMinPeakMaxFlag spmFlags = X19TLV.ShowMinPeakMaxFlag.None;
            if ( ninetyTwoBitFlagsSize == INT32_SIZE && index+ ninetyTwoBitFlagsSize <= data.Length )
            {
                PersistExtensions.ReadUInt32( data, ref index, out uint m92);
                spmFlags = (X19TLV.ShowMinPeakMaxFlag)(TimeHistoryExtendedFlags.Spm92Mask & m92);
            }
            if ( ninetyTwoBitFlagsSize == UINT16_SIZE && index + ninetyTwoBitFlagsSize <= data.Length )
            {
                PersistExtensions.ReadUInt16( data, ref index, out UInt16 m92);
                spmFlags = (X19TLV.ShowMinPeakMaxFlag)(TimeHistoryExtendedFlags.Spm92Mask & m92);
            }
            if ( mx21File )
                PersistExtensions.ReadInt32(data, ref index);
            if( ninetyTwoBitFlagsSize == INT32_SIZE || ( ninetyTwoBitFlagsSize == UINT16_SIZE && hasFlags ) )
                PersistExtensions.ReadUInt16( data, ref index, out UInt16 flags24, true );
            Flags = thFlags;
#if DEBUG
            ThrowIfBad( "The following assume that only reliable metrics wrote any data" );
#endif
            if ( isStopOrPause )
            {
                if ( thFlags.HasTimeHistoryFlag( TimeHistoryFlags.SplData ) )
                {
                    AddMetaIfEnabled(X19TLV.OverallMetricsFlags.Laeq, X19TLV.OverallMetricsFlags.Laeq, metaList as List<X21MetricMeta>, SpartanFileBlockVersion.OverallDataV2);
                    Laeq = data.ReadXdB(ref index) / 1000.0f;
                }
            }
            else
            {
                var enabledFlags2 = spmFlags;
                // Neutral order required to match M730
                // This is the order of D-Base/S-Base/F-Log
                
                AddMetricsFromBank( enabledFlags2, SpartanFileBlockVersion.OverallDataV2, 4, metaList as List<X21MetricMeta> );
            }
            if ( metaList == null )
            {
                return;
            }
            uint xt_flags = 0;
            if ( hasFlags )
                PersistExtensions.ReadUInt32( data, ref index, out xt_flags, true );
            if ( ( xt_flags & 0x01 ) > 0 ) // HCP RollUp. Note: This enables 29 additional separate sub items
            {
                if ( spmFlags.HasFlag( X19TLV.ShowMinPeakMaxFlag.SplMinOrMax ) )
                {
                    AddMetaIfEnabled( X19TLV.OverallMetricsFlags.LasMax, X19TLV.OverallMetricsFlags.LasMax, metaList as List<X21MetricMeta>, SpartanFileBlockVersion.OverallDataV2 );
                }

                if ( ( xt_flags & ( 0x01 << 1 ) ) > 0 )   // Convert LAmx
                {
                    PersistExtensions.ReadFloat( data, ref index, out float rawvalue ); //version 0.27 and earlier had a bug in LAmx calculation which caused Lamx to be half of what it should be
                    LasMax = (float)Math.Pow( 10, rawvalue / 10 );
                }
                if ( ( xt_flags & ( 0x01 << 2 ) ) > 0 )   // Lfx
                {
                    PersistExtensions.ReadFloat( data, ref index, out LafMax );
                }
                if ( ( xt_flags & ( 0x01 << 3 ) ) > 0 )   // LA
                {
                    PersistExtensions.ReadFloat( data, ref index, out Twa5 );  
                }
                if ( ( xt_flags & ( 0x01 << 4 ) ) > 0 )   // LAPK
                {

                    PersistExtensions.ReadFloat( data, ref index, out Lapk );
                }
                if ( ( xt_flags & ( 0x01 << 6 ) ) > 0 )   // 75. LCfx
                {
                    PersistExtensions.ReadFloat( data, ref index, out LcfMax );
                }
                if ( ( xt_flags & ( 0x01 << 7 ) ) > 0 )  //LC min //LAF Max  Moved to another PSE record
                {
                    PersistExtensions.ReadFloat( data, ref index, out LasMin );
                }
                if ( ( xt_flags & ( 0x01 << 8 ) ) > 0 )  //LA min  //Added LC max
                {
                    PersistExtensions.ReadFloat( data, ref index, out LafMin );
                }
                if ( ( xt_flags & ( 0x01 << 9 ) ) > 0 )
                {
                    PersistExtensions.ReadFloat( data, ref index, out LciMin );
                }
                if ( ( xt_flags & ( 0x01 << 17 ) ) > 0 )   // 01. LC Max   //moved to pse
                {
                    PersistExtensions.ReadFloat( data, ref index, out LcsMin );  // Speed is S = 0.125 but overall LCsmin is not in speed or time weighting
                }
                if ( ( xt_flags & ( 0x01 << 18 ) ) > 0 )   // 02. LA Max // moved to pse
                {
                    PersistExtensions.ReadFloat( data, ref index, out LcsMax ); // Speed is S = 0.125 but overall LAsmax is not in speed or time weighting
                }
                if ( ( xt_flags & ( 0x01 << 19 ) ) > 0 )   // 67. LZeq
                {
                    PersistExtensions.ReadFloat( data, ref index, out Lzeq );
                }
                if ( ( xt_flags & ( 0x01 << 21 ) ) > 0 )
                {
                    PersistExtensions.ReadFloat( data, ref index, out LzsMin );
                }
                if ( ( xt_flags & ( 0x01 << 22 ) ) > 0 )
                {
                    PersistExtensions.ReadFloat( data, ref index, out LzsMax );
                }
                if ( ( xt_flags & ( 0x01 << 23 ) ) > 0 )
                {
                    PersistExtensions.ReadFloat( data, ref index, out LzfMin );
                }
                if ( ( xt_flags & ( 0x01 << 24 ) ) > 0 )
                {
                    PersistExtensions.ReadFloat( data, ref index, out LzfMax );
                }
                if ( ( xt_flags & ( 0x01 << 25 ) ) > 0 )
                {
                    PersistExtensions.ReadFloat( data, ref index, out LziMin );
                }
                if ( ( xt_flags & ( 0x01 << 26 ) ) > 0 )
                {
                    PersistExtensions.ReadFloat( data, ref index, out LziMax );
                }
                if ( ( xt_flags & ( 0x01 << 27 ) ) > 0 )  //LC Peak
                {
                    PersistExtensions.ReadFloat( data, ref index, out Lcpk );
                }
                if ( ( xt_flags & ( 0x01 << 29 ) ) > 0 ) // LZ peak
                {
                    PersistExtensions.ReadFloat( data, ref index, out Lzpk );
                }
                if ( ( xt_flags & ( 0x01 << 30 ) ) > 0 )  //LA min      //Added LA max 
                {
                    PersistExtensions.ReadFloat( data, ref index, out LaiMin );
                }
                if ( ( xt_flags & ( 0x01U << 31) ) > 0 )  //moved to pse
                {
                    PersistExtensions.ReadFloat( data, ref index, out LaiMax );
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Conditional("DEBUG")]
        public static void ThrowIfBad(string msg)
        {
        }

        // For both mx2 and mx1
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddMetricsFromBank<T>(T enabledFlags2, SpartanFileBlockVersion fileVersion, int bitsPerEnum, List<X21MetricMeta> metricMetaMapping, bool areMetrics = true) where T : struct, Enum
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddMetaIfEnabled<T>(T metricFlag, T enabledFlags, List<X21MetricMeta> metricMetaMapping, SpartanFileBlockVersion fileVersion, bool isMetric = true) where T : struct, Enum
        {
        }
    }

    public static class SpartanG4Options
    {
        #region FEATURE: NO MOTION SENSING
        private static int _noMotionWarningPeriod;
        public static int NoMotionWarningPeriod
        {
            [MethodImpl(MethodImplOptions.NoInlining)] set { _noMotionWarningPeriod = value; }
        }
        private static bool _excludeBumpedData;
        public static bool ExcludeBumpedData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _excludeBumpedData = value; }
        }
        #endregion
    }

    // NOT USED BUT IT WORKS -- Use with an enum type and an attribute type
    // As examples: var maxVar = HighestValue<X19TLV.OverallMetricsFlags,EnumAlternateAttribute>.Value;
    //              var thMax = HighestValue<X19TLV.TimeHistoryFlags,EnumAlternateAttribute>.Value;
    public static class HighestValue<T, T2>
        where T : struct, Enum
        where T2 : Attribute
    {
        private static T? s_value = null;

        public static T? Value => MeterConstants.GetFlags(typeof(T))
                           .Where(f => f.GetCustomAttributes(typeof(T2), false).Any())
                               .Select(f => (T)f.GetRawConstantValue()).Max();
    }
}
