/*
 * Defines report models that are each constructed from an SlmRecord. MetricsDefinition,
 * CommunityNoiseDefinition, StatisticsDefinition, ExceedancesDefinition and OverloadsDefinition
 * each cover one report section. AnyDataDefinition groups eight AnyDataRow properties, and each
 * AnyDataRow pairs a level with a time under three prefixes, A, C and Z, plus a Visible flag. All
 * public properties are read-only from outside. The get-only auto-properties can be assigned only
 * during construction, and the AnyDataRow and AnyDataDefinition properties have private setters. A
 * caller obtains a section's values by passing the record to that section's constructor and then
 * reading the properties.
 */
using BrireTo.SDK.LorvaDex.Legacy;
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.LorvaDex.Core.ReportGen
{
    /// <summary>
    /// One report row. The levels are doubles and the times are uints, so a time can never be
    /// negative.
    /// </summary>
    public class AnyDataRow
    {
        /// <summary>
        /// Writing private set before get makes no difference to behaviour; the setter is private,
        /// so only AnyDataRow's own code can change Visible.
        /// </summary>
        public bool Visible { [MethodImpl (MethodImplOptions.NoInlining)]  private set;  [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        private bool _visible;

        public double ALevel { [MethodImpl (MethodImplOptions.NoInlining)] private set; [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        private double _aLevel;
        public uint ATime { [MethodImpl (MethodImplOptions.NoInlining)] private set; [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        private uint _aTime;

        public double CLevel { [MethodImpl (MethodImplOptions.NoInlining)] private set; [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        private double _cLevel;
        public uint CTime { [MethodImpl (MethodImplOptions.NoInlining)] private set; [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        private uint _cTime;

        public double ZLevel { [MethodImpl (MethodImplOptions.NoInlining)] private set; [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        private double _zLevel;
        public uint ZTime { [MethodImpl (MethodImplOptions.NoInlining)] private set; [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        private uint _zTime;

        /// <summary>
        /// The parameters alternate level then time for A, C and Z, the same order as the
        /// properties. Passing arguments in a different order compiles without error whenever the
        /// types line up.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]  public AnyDataRow (double aLvl, uint aTm, double cLvl, uint cTm, double zLvl, uint zTm)
        {
            
        }
    }

    /// <summary>
    /// Bundles the eight rows from one record, so a report can treat each statistic as an A/C/Z row
    /// with a shared shape.
    /// </summary>
    public class AnyDataDefinition
    {

        [MethodImpl (MethodImplOptions.NoInlining)]
        public AnyDataDefinition (SlmRecord record)
        {

        }

        /// <summary>
        /// Each row property has a public getter and a private setter, so callers outside the class
        /// can read the rows but never replace them.
        /// </summary>
        public AnyDataRow Leq { [MethodImpl (MethodImplOptions.NoInlining)]  private set; [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        private AnyDataRow _leq;
        public AnyDataRow LSmax { [MethodImpl (MethodImplOptions.NoInlining)]  private set; [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        private AnyDataRow _lSmax;
        public AnyDataRow LFmax { [MethodImpl (MethodImplOptions.NoInlining)]  private set; [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        private AnyDataRow _lFmax;
        public AnyDataRow LImax { [MethodImpl (MethodImplOptions.NoInlining)]  private set; [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        private AnyDataRow _lImax;
        public AnyDataRow LSmin { [MethodImpl (MethodImplOptions.NoInlining)]  private set; [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        private AnyDataRow _lSmin;
        public AnyDataRow LFmin { [MethodImpl (MethodImplOptions.NoInlining)]  private set; [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        private AnyDataRow _lFmin;
        public AnyDataRow LImin { [MethodImpl (MethodImplOptions.NoInlining)]  private set; [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        private AnyDataRow _lImin;
        public AnyDataRow Lpeak { [MethodImpl (MethodImplOptions.NoInlining)]  private set; [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        private AnyDataRow _lpeak;
    }

    /// <summary>
    /// All seven values are get-only auto-properties. They can only be assigned inside the
    /// constructor, so they stay fixed for the object's lifetime.
    /// </summary>
    public class CommunityNoiseDefinition
    {
        public double LDN { [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        /// <summary>
        /// LDN has Day and Night parts, while LDEN below adds an Eve part for three in all.
        /// </summary>
        public double LDNDay { [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        public double LDNNight { [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        public double LDEN { [MethodImpl (MethodImplOptions.NoInlining)] get; }
        public double LDENDay { [MethodImpl (MethodImplOptions.NoInlining)] get; }
        public double LDENEve { [MethodImpl (MethodImplOptions.NoInlining)] get; }
        public double LDENNight { [MethodImpl (MethodImplOptions.NoInlining)] get; }

        private SlmRecord model;
        [MethodImpl (MethodImplOptions.NoInlining)]
        public CommunityNoiseDefinition (SlmRecord record)
        {

        }
    }

    /// <summary>
    /// Exposes a single string, LNLbl, from the record.
    /// </summary>
    public class StatisticsDefinition
    {
        public string LNLbl { [MethodImpl (MethodImplOptions.NoInlining)]  get; }

        private SlmRecord model;
        [MethodImpl (MethodImplOptions.NoInlining)]
        public StatisticsDefinition (SlmRecord record)
        {

        }
    }

    /// <summary>
    /// Unlike AnyDataRow, the max/min and peak times here are doubles rather than uints. Code that
    /// moves values between the two types must convert them.
    /// </summary>
    public class MetricsDefinition
    {
        public double Leq { [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        public double LAeq { [MethodImpl (MethodImplOptions.NoInlining)]  get; }

        public double LCeq { [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        public double LAIeq { [MethodImpl (MethodImplOptions.NoInlining)]  get; }

        public double LAE { [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        public double SEA { [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        public double EA { [MethodImpl (MethodImplOptions.NoInlining)] get; }
        public double EA8 { [MethodImpl (MethodImplOptions.NoInlining)] get; }
        public double EA40 { [MethodImpl (MethodImplOptions.NoInlining)] get; }
        public double LAFTM5 { [MethodImpl (MethodImplOptions.NoInlining)] get; }

        public double Lpeak { [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        public double LpeakmaxTime { [MethodImpl (MethodImplOptions.NoInlining)]  get; }

        public double LASmax { [MethodImpl (MethodImplOptions.NoInlining)] get; }
        public double LASmaxTime { [MethodImpl (MethodImplOptions.NoInlining)] get; }
        public double LASmin { [MethodImpl (MethodImplOptions.NoInlining)] get; }
        public double LASminTime { [MethodImpl (MethodImplOptions.NoInlining)] get; }

        /// <summary>
        /// Label strings sit beside the numeric values, so the numbers and their headings come from
        /// the same constructed object.
        /// </summary>
        public string LeqLbl { [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        public string SPLLbl { [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        public string PeakLbl { [MethodImpl (MethodImplOptions.NoInlining)]  get; }
    
        /// <summary>
        /// ShowLAFTM5 and HasDose are get-only flags, fixed when the object is built, like every
        /// other property here.
        /// </summary>
        public bool ShowLAFTM5 { [MethodImpl (MethodImplOptions.NoInlining)] get;  }
        public bool HasDose { [MethodImpl (MethodImplOptions.NoInlining)]  get;  }

        private LevelTs_t rms;
        private LevelTs_t peak;

        private SlmRecord model;
        [MethodImpl (MethodImplOptions.NoInlining)]
        public MetricsDefinition (SlmRecord record)
        {

        }
    }

    /// <summary>
    /// Five groups of level, count and duration: two SPL triggers and three peaks. Counts are
    /// doubles here, unlike the int Count in OverloadsDefinition.
    /// </summary>
    public class ExceedancesDefinition
    {
        public double SPLTrig1Lvl { [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        public double SPLTrig1Count { [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        public double SPLTrig1Duration { [MethodImpl (MethodImplOptions.NoInlining)]  get; }


        public double SPLTrig2Lvl { [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        public double SPLTrig2Count { [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        public double SPLTrig2Duration { [MethodImpl (MethodImplOptions.NoInlining)]  get; }

        public double Peak1Lvl { [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        public double Peak1Count { [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        public double Peak1Duration { [MethodImpl (MethodImplOptions.NoInlining)]  get; }


        public double Peak2Lvl { [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        public double Peak2Count { [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        public double Peak2Duration { [MethodImpl (MethodImplOptions.NoInlining)]  get; }


        public double Peak3Lvl { [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        public double Peak3Count { [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        public double Peak3Duration { [MethodImpl (MethodImplOptions.NoInlining)]  get; }


        public string SPLLbl { [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        public string PeakLbl { [MethodImpl (MethodImplOptions.NoInlining)]  get; }

        private SlmRecord model;
        [MethodImpl (MethodImplOptions.NoInlining)]
        public ExceedancesDefinition (SlmRecord record)
        {

        }
    }

    /// <summary>
    /// Holds two count/duration pairs, one general and one for OBA, plus a HasOBA flag alongside
    /// them.
    /// </summary>
    public class OverloadsDefinition
    {
        public int Count { [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        public double Duration { [MethodImpl (MethodImplOptions.NoInlining)]  get; }

        public int OBACount { [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        public double OBADuration { [MethodImpl (MethodImplOptions.NoInlining)]  get; }
        public bool HasOBA { [MethodImpl (MethodImplOptions.NoInlining)]  get; }

        private SlmRecord model;
        [MethodImpl (MethodImplOptions.NoInlining)]
        public OverloadsDefinition (SlmRecord record)
        {

        }
    }
}
