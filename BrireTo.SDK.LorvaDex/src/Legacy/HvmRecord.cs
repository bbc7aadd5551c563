/*
 * Holds one measurement record as a [Serializable] class built on the library's record base class
 * and record interfaces, with a long run of public properties and private fields that all travel
 * in the serialized form. Summary metrics for the X, Y and Z axes and a Σ column are grouped by
 * DisplayString keys, and their DisplayableMetric attributes name the operating modes each group
 * belongs to. A static table, shared by every record, maps an operating mode and a metric key to a
 * reader that returns one float from any ILDRecord. GetTimeHistoryTimestamp is the one method with
 * a body: it turns the Time of a single entry in HVMSampleData into Unix seconds, or returns 0
 * when that entry does not exist.
 */
using BrireTo.SDK.LorvaDex.Base;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using Newtonsoft.Json.Linq;
using ReactiveUI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using static BrireTo.SDK.LorvaDex.Core.FileFormat;

namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Being [Serializable], every instance field, private ones included, is part of the serialized
    /// form. Renaming, retyping or reordering fields can break records that were saved earlier.
    /// </summary>
    [Serializable]
    public class HvmRecord : LDRecordBase, IHvmRecord, ILDRecordWithMetaRecord<IMetaDataRecord>, ILDRecord
    {
        /// <summary>
        /// This field is separate from OverloadThreshold below. That property is an auto-property
        /// with its own hidden store, so assigning this field does not change what
        /// OverloadThreshold returns, and setting the property does not change this field.
        /// </summary>
        private double _overloadThreshold;

        /// <summary>
        /// This is a get-only auto-property, so only a constructor can give it a value.
        /// </summary>
        public double OverloadThreshold { [MethodImpl(MethodImplOptions.NoInlining)] get; }

        /// <summary>
        /// Starts false on each record made through a constructor. A record restored by
        /// serialization instead takes whatever value was saved, so a record that was serialized
        /// after disposal comes back already marked as disposed.
        /// </summary>
        private bool _isDisposed = false;

        /// <summary>
        /// This property has only a setter, so a value assigned to it cannot be read back through
        /// it. The same holds for every other property in this class that is declared with set
        /// alone.
        /// </summary>
        public bool DisplayLimitLine { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public double LimitLineValue { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        /// <summary>
        /// This get/set auto-property has no initializer, so until it is assigned it holds the
        /// HvmType value whose underlying number is 0.
        /// </summary>
        public HvmType DeviceType { [MethodImpl(MethodImplOptions.NoInlining)] get; set; }

        public TEDSData TedsData { [MethodImpl(MethodImplOptions.NoInlining)] get; set; }

        /// <summary>
        /// OperatingMode is also the key type of MetricLookup and of the mode lists in the
        /// DisplayableMetric attributes below. A record whose Mode was never assigned holds the
        /// value numbered 0, which need not be WholeBody or HandArm.
        /// </summary>
        public OperatingMode Mode { [MethodImpl(MethodImplOptions.NoInlining)] get; set; }

        public IntervalTimeEnum IntervalTime { [MethodImpl(MethodImplOptions.NoInlining)] get; set; }

        /// <summary>
        /// The three axis gains are separate properties rather than one indexed value, so any code
        /// that handles the axes must name each of the X, Y and Z members itself.
        /// </summary>
        public AxisGain Gain_X { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public AxisGain Gain_Y { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public AxisGain Gain_Z { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        /// <summary>
        /// Duration is a uint, so it can never be negative. A negative int needs an explicit cast
        /// to be stored here, and in an unchecked context that cast wraps, so -1 becomes
        /// 4294967295.
        /// </summary>
        public uint Duration { [MethodImpl(MethodImplOptions.NoInlining)] get; set; }

        /// <summary>
        /// Overrides the base size with its own store.
        /// </summary>
        public override long FileSize { [MethodImpl(MethodImplOptions.NoInlining)] get; set; }

        public SensorType Accelerometer { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public HvmUnits SelectedUnits { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public string SelectedUnitsString { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public ReferenceLevel dBReference { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public IntMethod Integration { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public float Sum_X { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public float Sum_Y { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public float Sum_Z { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public Weighting Weight_X { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public Weighting Weight_Y { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public Weighting Weight_Z { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public AcDcOut AcDcOut_X { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public AcDcOut AcDcOut_Y { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public AcDcOut AcDcOut_Z { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public AutoStoreMode AutoStoreData { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public StorePeakEn StorePeak { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        /// <summary>
        /// Has no initializer, so it is null on a new record. Code that builds paths or compares
        /// names from it has to allow for that.
        /// </summary>
        public string FileName { [MethodImpl(MethodImplOptions.NoInlining)] get; set; }

        public double Sensitivity_X { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public double Sensitivity_Y { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public double Sensitivity_Z { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public ExposureRef ExposureReference { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public double ExposureAction { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public double ExposureLimit { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        /// <summary>
        /// Has no initializer, so a new record holds null here rather than an empty list. Callers
        /// must check it before they enumerate it or add to it.
        /// </summary>
        public List<EditBandData> EditBands { [MethodImpl(MethodImplOptions.NoInlining)] get; set; }

        /// <summary>
        /// This list is the source for GetTimeHistoryTimestamp, where entry n maps to element n of
        /// the list. A null list, which is what a new record has, makes that method return 0 for
        /// every entry.
        /// </summary>
        public List<H1IntervalData> HVMSampleData { [MethodImpl(MethodImplOptions.NoInlining)] get; set; }

        /// <summary>
        /// This list is kept apart from HVMSampleData. GetTimeHistoryTimestamp reads only the Time
        /// of each sample entry, so editing this list does not change what that method returns.
        /// </summary>
        public List<DateTime> TimeStamp { [MethodImpl(MethodImplOptions.NoInlining)] get; set; }

        /// <summary>
        /// Like TimeStamp, this list has no initializer and is null until something assigns it.
        /// </summary>
        public List<DateTime> Overloads { [MethodImpl(MethodImplOptions.NoInlining)] get; set; }

        public int TimeHistoryIndex { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public int NumberOfWraps { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        /// <summary>
        /// If it is never assigned, it holds DateTime.MinValue with Kind Unspecified, which is also
        /// the default for any DateTime field in this class.
        /// </summary>
        public DateTime MeasStartTime { [MethodImpl(MethodImplOptions.NoInlining)] get; set; }

        private bool nz;

        private double oa;

        private HvmType ob;

        private TEDSData oc;

        private OperatingMode od;

        private IntervalTimeEnum oe;

        private AxisGain of;

        private AxisGain og;

        private AxisGain oh;

        private uint oi;

        private SensorType oj;

        private HvmUnits ok;

        private string ol;

        private ReferenceLevel om;

        private IntMethod oo;

        private float oq;

        private float os;

        private float ot;

        private Weighting ou;

        private Weighting ov;

        private Weighting ow;

        private AcDcOut ox;

        private AcDcOut oy;

        private AcDcOut oz;

        private AutoStoreMode pa;

        private StorePeakEn pb;

        private string pd;

        private double pe;

        private double pf;

        private double pg;

        private ExposureRef ph;

        private double pi;

        private double pj;

        private List<EditBandData> pk;

        private List<H1IntervalData> pl;

        private List<DateTime> pm;

        private List<DateTime> pn;

        private int po;

        private int pp;

        private DateTime pq;

        private float pr;

        private float ps;

        private float pu;

        private float pv;

        private int pw;

        private float px;

        private float py;

        private float pz;

        private float qa;

        private int qb;

        private float qc;

        private float qd;

        private float qe;

        private float qf;

        private int qg;

        private float qh;

        private float qi;

        private float qj;

        private float qk;

        private int ql;

        private float qm;

        private float qn;

        private float qo;

        private float qp;

        private int qq;

        private float qr;

        private float qs;

        private float qt;

        private int qu;

        private float qv;

        private float qw;

        private float qx;

        private float qy;

        private int qz;

        private float ra;

        private float rb;

        private float rc;

        private float rd;

        private int re;

        private float rf;

        private float rg;

        private float rh;

        private float ri;

        private int rj;

        private float rk;

        private float rl;

        private float rm;

        private float rn;

        private int ro;

        private float rp;

        private float rq;

        private float rr;

        private float rs;

        private int rt;

        private float ru;

        private float rv;

        private float rw;

        private float rx;

        private int ry;

        private float rz;

        private float sa;

        private float sc;

        private float sd;

        private float se;

        private float sf;

        private int sg;

        private int sh;

        private int si;

        private int sj;

        private int sk;

        private int sl;

        private int sm;

        private bool so;

        private bool sp;

        private int sq;

        private string sr;

        private int ss;

        private string st;

        private string su;

        private string sv;

        private MeterAnnotation sw;

        private List<MeterAnnotation> sx;

        /// <summary>
        /// This is a public field, not a property, so code that watches property changes never sees
        /// it being assigned.
        /// </summary>
        public List<MeterAnnotation> MeterOverloadsList;

        private bool sy;

        private bool sz;

        private string ta;

        private string tb;

        private string tc;

        private bool td;

        private int te;

        private double tf;

        private bool tg;

        private bool ti;

        private CalCheckRecord tj;

        private CalCheckRecord tk;

        private bool tl;

        private bool tm;

        public string Header0
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public string Header1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public string Header2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public bool StoreRawData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public int BaudRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public double CalLevel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public bool HistoryValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public bool PrintHistory
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// Get/set auto-property with no initializer, so it starts at the default value of
        /// CalCheckRecord. CalCheckAfter below behaves the same way.
        /// </summary>
        public CalCheckRecord CalCheckBefore
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; set;
        }

        public CalCheckRecord CalCheckAfter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; set;
        }

        public bool IsModified
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public bool IsReadOnlyFile
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// A [DisplayableMetric] with no mode list is not restricted to any operating mode. The
        /// modes named on the VDV and A(n) metrics below narrow where those appear.
        /// </summary>
        [DisplayString("AminX", DisplayStringType.DisplayString)]
        [DisplayableMetric]
        public float OvAminX { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("AminY", DisplayStringType.DisplayString)]
        [DisplayableMetric]
        public float OvAminY { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("AminZ", DisplayStringType.DisplayString)]
        [DisplayableMetric]
        public float OvAminZ { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        /// <summary>
        /// The Σ column takes the same "Amin" key as the X, Y and Z axes, so every label that reads
        /// the Σ column must keep this character exactly.
        /// </summary>
        [DisplayString("AminΣ", DisplayStringType.DisplayString)]
        [DisplayableMetric]
        public float OvAminSum { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        /// <summary>
        /// The Row properties carry neither DisplayString nor DisplayableMetric, so they are not
        /// tagged as displayable metrics. Each X/Y/Z/Σ metric group in this class is followed by
        /// one such int, and PE is the only tagged metric without one.
        /// </summary>
        public int OvAminRow { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("AmaxX", DisplayStringType.DisplayString)]
        [DisplayableMetric]
        public float OvAmaxX { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("AmaxY", DisplayStringType.DisplayString)]
        [DisplayableMetric]
        public float OvAmaxY { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("AmaxZ", DisplayStringType.DisplayString)]
        [DisplayableMetric]
        public float OvAmaxZ { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("AmaxΣ", DisplayStringType.DisplayString)]
        [DisplayableMetric]
        public float OvAmaxSum { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public int OvAmaxRow { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("AmpX", DisplayStringType.DisplayString)]
        [DisplayableMetric]
        public float OvAmpX { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("AmpY", DisplayStringType.DisplayString)]
        [DisplayableMetric]
        public float OvAmpY { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("AmpZ", DisplayStringType.DisplayString)]
        [DisplayableMetric]
        public float OvAmpZ { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("AmpΣ", DisplayStringType.DisplayString)]
        [DisplayableMetric]
        public float OvAmpSum { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public int OvAmpRow { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("AeqX", DisplayStringType.DisplayString)]
        [DisplayableMetric]
        public float OvAeqX { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("AeqY", DisplayStringType.DisplayString)]
        [DisplayableMetric]
        public float OvAeqY { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("AeqZ", DisplayStringType.DisplayString)]
        [DisplayableMetric]
        public float OvAeqZ { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("AeqΣ", DisplayStringType.DisplayString)]
        [DisplayableMetric]
        public float OvAeqSum { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public int OvAeqRow { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        /// <summary>
        /// The VDV metrics are tagged only for OperatingMode.WholeBody, so a hand-arm record should
        /// not list them.
        /// </summary>
        [DisplayString("VDVX", DisplayStringType.DisplayString)]
        [DisplayableMetric(new[] { OperatingMode.WholeBody })]
        public float OvVdvX { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("VDVY", DisplayStringType.DisplayString)]
        [DisplayableMetric(new[] { OperatingMode.WholeBody })]
        public float OvVdvY { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("VDVZ", DisplayStringType.DisplayString)]
        [DisplayableMetric(new[] { OperatingMode.WholeBody })]
        public float OvVdvZ { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("VDVΣ", DisplayStringType.DisplayString)]
        [DisplayableMetric(new[] { OperatingMode.WholeBody })]
        public float OvVdvSum { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public int OvVdvRow { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        /// <summary>
        /// The Aeqk members differ from the Aeq group above. AeqkX, AeqkY, AeqkZ and AeqkRow carry
        /// no DisplayString and no DisplayableMetric attribute, and there is no Σ member for them.
        /// </summary>
        public float AeqkX { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public float AeqkY { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public float AeqkZ { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public int AeqkRow { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        /// <summary>
        /// The A(1), A(2) and A(4) metrics are tagged only for OperatingMode.HandArm.
        /// </summary>
        [DisplayString("A(1)X", DisplayStringType.DisplayString)]
        [DisplayableMetric(new[] { OperatingMode.HandArm })]
        public float A1X { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("A(1)Y", DisplayStringType.DisplayString)]
        [DisplayableMetric(new[] { OperatingMode.HandArm })]
        public float A1Y { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("A(1)Z", DisplayStringType.DisplayString)]
        [DisplayableMetric(new[] { OperatingMode.HandArm })]
        public float A1Z { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("A(1)Σ", DisplayStringType.DisplayString)]
        [DisplayableMetric(new[] { OperatingMode.HandArm })]
        public float A1Sum { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public int A1Row { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("A(2)X", DisplayStringType.DisplayString)]
        [DisplayableMetric(new[] { OperatingMode.HandArm })]
        public float A2X { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("A(2)Y", DisplayStringType.DisplayString)]
        [DisplayableMetric(new[] { OperatingMode.HandArm })]
        public float A2Y { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("A(2)Z", DisplayStringType.DisplayString)]
        [DisplayableMetric(new[] { OperatingMode.HandArm })]
        public float A2Z { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("A(2)Σ", DisplayStringType.DisplayString)]
        [DisplayableMetric(new[] { OperatingMode.HandArm })]
        public float A2Sum { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public int A2Row { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("A(4)X", DisplayStringType.DisplayString)]
        [DisplayableMetric(new[] { OperatingMode.HandArm })]
        public float A4X { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("A(4)Y", DisplayStringType.DisplayString)]
        [DisplayableMetric(new[] { OperatingMode.HandArm })]
        public float A4Y { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("A(4)Z", DisplayStringType.DisplayString)]
        [DisplayableMetric(new[] { OperatingMode.HandArm })]
        public float A4Z { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("A(4)Σ", DisplayStringType.DisplayString)]
        [DisplayableMetric(new[] { OperatingMode.HandArm })]
        public float A4Sum { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public int A4Row { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        /// <summary>
        /// A(8) and its action and exposure variants are tagged for both modes, so they show
        /// whichever mode the meter was in.
        /// </summary>
        [DisplayString("A(8)X", DisplayStringType.DisplayString)]
        [DisplayableMetric(new[] { OperatingMode.HandArm, OperatingMode.WholeBody })]
        public float A8X { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("A(8)Y", DisplayStringType.DisplayString)]
        [DisplayableMetric(new[] { OperatingMode.HandArm, OperatingMode.WholeBody })]
        public float A8Y { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("A(8)Z", DisplayStringType.DisplayString)]
        [DisplayableMetric(new[] { OperatingMode.HandArm, OperatingMode.WholeBody })]
        public float A8Z { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("A(8)Σ", DisplayStringType.DisplayString)]
        [DisplayableMetric(new[] { OperatingMode.HandArm, OperatingMode.WholeBody })]
        public float A8Sum { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public int A8Row { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("A8ActX", DisplayStringType.DisplayString)]
        [DisplayableMetric(new[] { OperatingMode.HandArm, OperatingMode.WholeBody })]
        public float A8ActX { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("A8ActY", DisplayStringType.DisplayString)]
        [DisplayableMetric(new[] { OperatingMode.HandArm, OperatingMode.WholeBody })]
        public float A8ActY { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("A8ActZ", DisplayStringType.DisplayString)]
        [DisplayableMetric(new[] { OperatingMode.HandArm, OperatingMode.WholeBody })]
        public float A8ActZ { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("A8ActΣ", DisplayStringType.DisplayString)]
        [DisplayableMetric(new[] { OperatingMode.HandArm, OperatingMode.WholeBody })]
        public float A8ActSum { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public int A8ActRow { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("A8ExpX", DisplayStringType.DisplayString)]
        [DisplayableMetric(new[] { OperatingMode.HandArm, OperatingMode.WholeBody })]
        public float A8ExpX { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("A8ExpY", DisplayStringType.DisplayString)]
        [DisplayableMetric(new[] { OperatingMode.HandArm, OperatingMode.WholeBody })]
        public float A8ExpY { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("A8ExpZ", DisplayStringType.DisplayString)]
        [DisplayableMetric(new[] { OperatingMode.HandArm, OperatingMode.WholeBody })]
        public float A8ExpZ { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [DisplayString("A8ExpΣ", DisplayStringType.DisplayString)]
        [DisplayableMetric(new[] { OperatingMode.HandArm, OperatingMode.WholeBody })]
        public float A8ExpSum { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public int A8ExpRow { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        /// <summary>
        /// PE has only a sum value and no per-axis value or Row property.
        /// </summary>
        [DisplayString("PE", DisplayStringType.DisplayString)]
        [DisplayableMetric(new[] { OperatingMode.HandArm, OperatingMode.WholeBody })]
        public float PE_Sum { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        /// <summary>
        /// This property has no DisplayableMetric tag, even though the A(8) group above is tagged
        /// for both modes. Its name alone does not place it in any mode list.
        /// </summary>
        public float WholeBodyA8 { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        /// <summary>
        /// The CFmp values have X, Y, Z and Sum members, but no Row member and no display
        /// attributes.
        /// </summary>
        public float OvCFmpX { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public float OvCFmpY { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public float OvCFmpZ { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public float OvCFmpSum { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        /// <summary>
        /// OverUnder is a single int for the whole record. The time and occurrence values that
        /// follow are split by axis and have no Σ member.
        /// </summary>
        public int OverUnder { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public int OverUnderTimeX { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public int OverUnderTimeY { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public int OverUnderTimeZ { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public int OverUnderOccurrencesX { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public int OverUnderOccurrencesY { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public int OverUnderOccurrencesZ { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public bool RunInterrupted { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public bool MissingSummary { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public int FileID { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public string FileRegNum { [MethodImpl(MethodImplOptions.NoInlining)] get; set; }

        public int NumberOfTimeSlots { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public string SensorTedsData { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public string MeasProps { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public string CalCheck { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public MeterAnnotation OverallNote { [MethodImpl(MethodImplOptions.NoInlining)] get; set; }

        /// <summary>
        /// MeterNotesList is a property, unlike the public MeterOverloadsList field. It has no
        /// initializer, so it is null on a new record.
        /// </summary>
        public List<MeterAnnotation> MeterNotesList { [MethodImpl(MethodImplOptions.NoInlining)] get; set; }

        public bool FullOba { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public bool ThirdOba { [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        /// <summary>
        /// This is static, so one table is shared by every record. It maps an operating mode to a
        /// metric key, and the key to a reader that pulls one float from any ILDRecord.
        /// </summary>
        private static readonly Dictionary<OperatingMode, Dictionary<string, Func<ILDRecord, float>>> tn;

        /// <summary>
        /// Callers look up first by OperatingMode and then by metric string. A mode or key that is
        /// not in the table makes the Dictionary indexer throw KeyNotFoundException, so TryGetValue
        /// is the safer call when the mode comes from a file.
        /// </summary>
        public static Dictionary<OperatingMode, Dictionary<string, Func<ILDRecord, float>>> MetricLookup { [MethodImpl(MethodImplOptions.NoInlining)] get; }

        /// <summary>
        /// This overrides the base member with its own auto-property store, as FileSize does. Any
        /// code in LDRecordBase that reads or writes Metric1Type through the virtual member reaches
        /// this class's value, not a value held in the base class.
        /// </summary>
        public override string Metric1Type { [MethodImpl(MethodImplOptions.NoInlining)] get; set; }

        public override float Metric1Level { [MethodImpl(MethodImplOptions.NoInlining)] get; set; }

        /// <summary>
        /// StartTimeSeconds is stored on its own. GetTimeHistoryTimestamp does not add it to the
        /// sample times it returns, so those results are absolute Unix seconds and not offsets from
        /// this value.
        /// </summary>
        public override uint StartTimeSeconds { [MethodImpl(MethodImplOptions.NoInlining)] get; set; }

        /// <summary>
        /// This is a get-only override, so only this class's constructor can set it. It stays false
        /// unless that constructor assigns it.
        /// </summary>
        public override bool TmsEnabled { [MethodImpl(MethodImplOptions.NoInlining)] get; }

        /// <summary>
        /// This is readonly, so the metadata record can only be assigned in a constructor.
        /// </summary>
        private readonly IMetaDataRecord to;

        /// <summary>
        /// MetaRec is a get-only auto-property with its own store, separate from the readonly field
        /// above. Both can be set only in a constructor, and setting one does not set the other.
        /// </summary>
        public IMetaDataRecord MetaRec { [MethodImpl(MethodImplOptions.NoInlining)] get; }

        /// <summary>
        /// The static constructor runs once, before the type is first used. Anything MetricLookup
        /// depends on has to be ready by the time that first use happens.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static HvmRecord()
        {
        }

        /// <summary>
        /// This is the class's only instance constructor. It is therefore the single place where
        /// OverloadThreshold, TmsEnabled, MetaRec and the readonly metadata field can be given
        /// values. Serializers that restore [Serializable] fields directly, such as
        /// BinaryFormatter, do not run this constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HvmRecord()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PopulateSummary(SummaryData summaryData)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CommitEditBandsToRecord(List<EditBandData> editBands)
        {
        }

        /// <summary>
        /// By default the range runs from index 0 to int.MaxValue and summary is null, so a caller
        /// that passes only the writer gets the widest range and no explicit summary.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveToStream(StreamWriter output, bool exportOBA = true, int start = 0, int end = int.MaxValue, SummaryData summary = null)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void UpdateChartInfo(JObject chartInfo)
        {
        }

        /// <summary>
        /// This follows the standard Dispose(bool) pattern: disposing is true when called from
        /// Dispose() and false when called from a finalizer. _isDisposed exists to record that
        /// disposal already happened.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// The time of a sample interval in seconds since the Unix epoch; 0 for an entry the
        /// record does not hold.
        /// </summary>
        public override long GetTimeHistoryTimestamp(int entryNum)
        {
            // The property is read once into a local so that the null check, the Count check and
            // the indexing all work on the same list. Reading the property again could see a
            // different list if it were reassigned in between, for example by another thread.
            var samples = HVMSampleData;
            // The conditions run left to right and stop at the first false one: null first, so
            // Count is never read on null, then the bounds, so the indexer cannot throw. With 3
            // samples, entryNum -1, 3 or 7 returns 0, and 2 converts the third. A Utc Time gets
            // offset zero, while Local or Unspecified gets the local zone's offset, so 12:00:30
            // Unspecified in a UTC+2 zone counts as 10:00:30 UTC. Fractions of a second are
            // dropped: 00:01:30.7 UTC on the epoch day gives 90. A sample stamped exactly at the
            // epoch also returns 0.
            return samples != null && entryNum >= 0 && entryNum < samples.Count
                ? new DateTimeOffset(samples[entryNum].Time).ToUnixTimeSeconds()
                : 0;
        }
    }
}
