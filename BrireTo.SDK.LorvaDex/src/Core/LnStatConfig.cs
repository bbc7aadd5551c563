using System.Linq;
using BrireTo.SDK.LorvaDex.Interface;
using System.Runtime.CompilerServices;
using ReactiveUI;

namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// This class is used to retain information related to the
    /// statistical distribution that the meter computes on
    /// each period.
    /// </summary>
    public class LnStatConfig : ReactiveUI.ReactiveObject, ILnStatConfig
    {
        /// <summary>
        /// Constructor.  The regular constructor.  Created explicitly for Assign.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LnStatConfig() : base()
        {}

        /// <summary>
        ///     Constructor.  This constructor is used by *all* meters other than the Model 831C.
        ///     Note, as of initial writing, all meters but 831c use LnConfig instead of LnStatConfig.
        /// </summary>
        /// <param name="record"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LnStatConfig(ILDRecord record)
        {
            // Each record key falls back to its default when it is missing, so an empty event
            // gives 200 spectra, 20 to 128 dB and 10 bins per dB.
            _numSpectra   = record.GetEvent().Int("L_N_NUMPERIOD", 200);
            _lowerdB      = record.GetEvent().Float("L_x_LOWERDB", 20);
            _upperdB      = record.GetEvent().Float("L_x_UPPERDB", 128);
            // The span must be computed after both limits are read, since it is upper minus lower;
            // the defaults give 108 dB.
            _spandB       = _upperdB - _lowerdB;
            _binsPerdB    = record.GetEvent().Int("L_x_BINSPERDB", 10);
            // A stored bins-per-dB of zero makes the resolution infinite, and the bin count below
            // then collapses to 4.
            _binResolutiondB  = 1.0f / _binsPerdB;
            // The span divided by the resolution gives the level bins, and four more are added;
            // 108 / 0.1 gives 1080 bins, or 1084 in all.
            _numStatBins  = (int)(_spandB / _binResolutiondB) + 4;
            // The over and under indices are fixed at 2 and 3 here, whatever the record holds.
            _overBin      = 2;
            _underBin     = 3;
            // "n_stat_bins" is "Count of non-under, non-over stat bins. ... 
            //    If this is 1 bin per dB, and the range is 40 dB to 120 dB, then the value is 80."  
            _numLnStatBins = (int)(_spandB * _binsPerdB) ; 
            _minPercent   = record.GetEvent().Float("L_x_MINPERCENT", 1);
            _maxPercent   = record.GetEvent().Float("L_x_MAXPERCENT", 99);
        }

        /// <summary>
        /// Constructor.  This constructor is used by the Model 831C.
        /// </summary>
        /// <param name="lnConfig"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LnStatConfig(LnStatConfig_t lnConfig)
        {
            // Every value is copied as the 831C reports it, and nothing is derived, so span and
            // bin counts are not checked against the limits.
            _binsPerdB        = lnConfig.n_bins_per_dB;
            _binResolutiondB  = lnConfig.bin_resolution_decibel;
            _lowerdB          = lnConfig.lowest_decibel;
            _upperdB          = lnConfig.highest_decibel;
            _spandB           = lnConfig.span_decibel;
            _numStatBins      = lnConfig.n_stat_bins;
            _numLnStatBins    = lnConfig.n_ln_bins;
            _underBin         = lnConfig.under_index;
            _overBin          = lnConfig.over_index;
            _minPercent       = lnConfig.lowest_ln_percent;
            _maxPercent       = lnConfig.highest_ln_percent;
            _numSpectra       = lnConfig.n_spectra;
        }

        /// <summary>
        ///     Constructor.  This is to be used for testing purposes.
        /// </summary>
        /// <param name="binsPerdB">The Number of bins per DB</param>
        /// <param name="lowerdB">The lower spectrum_level in decibels</param>
        /// <param name="upperdB">The upper spectrum_level in decibels is SPL_MAX - (HP_MODS + BIN_RESOLUTION (1.0 / BIN_PER_DB) so it equals SPL_MAX - (HP_MODS + BIN_RESOLUTION (1.0 / BIN_PER_DB)</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LnStatConfig(int binsPerdB, float lowerdB, float upperdB)
        {
            // Here the spectra count is eight hours of one-second periods, not the record default
            // of 200.
            _numSpectra   = LDConstants.SecondsPer8Hours;
            _lowerdB      = lowerdB;
            _upperdB      = upperdB;
            _spandB       = _upperdB - _lowerdB;
            _binsPerdB    = binsPerdB;
            _binResolutiondB  = 1.0f / _binsPerdB;
            // With 10 bins per dB from 40 to 120 dB, this gives 800 + 4 = 804 bins.
            _numStatBins  = (int)(_spandB / _binResolutiondB) + 4;
            _overBin      = 2;
            _underBin     = 3;
            // Unlike the record constructor, this uses the span alone, so 40 to 120 dB gives 80.
            _numLnStatBins= (int)_spandB;
            _minPercent   = 1.0f;
            _maxPercent   = 99.0f;
        }

        /// <summary>
        ///     This is a getter/setter to bins per decibel.
        /// </summary>
        public int BinsPerdB
        {
            // RaiseAndSetIfChanged raises a change notification only when the new value differs
            // from the old one.
            get { return _binsPerdB; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.RaiseAndSetIfChanged(ref this._binsPerdB, value, "BinsPerdB"); }
        }

        /// <summary>
        /// This is a getter/setter to the bin_resolution in decibels.
        /// </summary>
        public float BinResolutiondB
        {
            get { return _binResolutiondB; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.RaiseAndSetIfChanged(ref this._binResolutiondB, value, "BinResolutiondB"); }
        }

        /// <summary>
        /// This is a getter/setter to the lowest level in decibels of the statistics being
        /// computed.
        /// </summary>
        public float LowerdB
        {
            get { return _lowerdB; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.RaiseAndSetIfChanged(ref this._lowerdB, value, "LowerdB"); }
        }

        /// <summary>
        ///     This is a getter/setter to the highest level in decibels of the statistics
        ///     being computed.
        /// </summary>
        public float UpperdB
        {
            get { return _upperdB; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.RaiseAndSetIfChanged(ref this._upperdB, value, "UpperdB"); }
        }

        /// <summary>
        ///     This is a getter/setter to the span decibels (the difference between high and low bin).
        /// </summary>
        public float SpandB
        {
            get { return _spandB; }
            // SpandB can be set apart from the two limits, so it need not equal UpperdB minus
            // LowerdB.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.RaiseAndSetIfChanged(ref this._spandB, value, "SpandB"); }
        }

        /// <summary>
        ///     This is a getter/setter to the total number of bins (including the extra one at
        ///     either end and the extra two at the top for the embedded lnX values)
        /// </summary>
        public int NumStatBins
        {
            get { return _numStatBins; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.RaiseAndSetIfChanged(ref this._numStatBins, value, "NumStatBins"); }
        }

        /// <summary>
        ///     This is a getter/setter to the number of statistical bins (not including the extra
        ///     one at either end or the extra two at the top for embedded lnX.
        /// </summary>
        public int NumLnStatBins
        {
            get { return _numLnStatBins; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.RaiseAndSetIfChanged(ref this._numLnStatBins, value, "NumLnStatBins"); }
        }

        /// <summary>
        ///     This is a getter/setter to the index of the bin below
        ///     the lowest level of statistics to be computed
        ///     (All levels greater than or equal to the lowest level
        ///     minus one bin will be considered in the statistics.
        ///     All levels less than the higher level will be placed
        ///     in the first bin.
        /// </summary>
        public int UnderBin
        {
            get { return _underBin; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.RaiseAndSetIfChanged(ref this._underBin, value, "UnderBin"); }
        }

        /// <summary>
        ///     This is a getter/setter to the index of the bin above the
        ///     highest level statistics to be computed.
        /// </summary>
        public int OverBin
        {
            get { return _overBin; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.RaiseAndSetIfChanged(ref this._overBin, value, "OverBin"); }
        }

        /// <summary>
        ///     This is a getter/setter to the smaller of the two percent binned levels to be
        ///     computed on each period.
        ///     NOTE:;This is usually the L90
        /// </summary>
        public float MinPercent
        {
            get { return _minPercent; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.RaiseAndSetIfChanged(ref this._minPercent, value, "MinPercent"); }
        }

        /// <summary>
        /// This is a getter/setter to the larger of the two percent binned levels
        ///  to be computed on each period.  NOTE: This is usually the L10.
        /// </summary>
        public float MaxPercent
        {
            get { return _maxPercent; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.RaiseAndSetIfChanged(ref this._maxPercent, value, "MaxPercent"); }
        }

        /// <summary>
        ///     This is a getter/setter to the total number of statistical spectra to
        ///     be computed over (usually 200 or 8 hour at 1 second intervals)
        /// </summary>
        public int NumSpectra
        {
            get { return _numSpectra; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.RaiseAndSetIfChanged(ref this._numSpectra, value, "NumSpectra"); }
        }


        /////////////////////////////////
        //
        //
        // OLD MEMBER VARIABLES THAT WERE IN BINDING LIST FOR 831.  WAS
        // USED WITH BaseLnAccumulator.)  Could possibly be deprecated.  Marked
        // for deprecation now.

        // Parameters from LN record:
        int                 _binsPerdB;          // was "BinsPerdB"
        float               _binResolutiondB;    // was "BinResolutiondB"
        float               _lowerdB;            // was "LowerdB"
        float               _upperdB;            // was "UpperdB"
        float               _spandB;             // was "SpandB"
        /// <summary>
        /// This size_t value is the rigorous but unnamed value in
        /// BaseLnAccumulator.cpp (around line 9.
        /// 
        /// It was determined when developing 
        /// LnStatConfig on April 26, 2017.
        /// </summary>
        int                 _numStatBins;        // was "NumStatBins"
        int                 _numLnStatBins;      // was "NumLnStatBins"
        /// <summary>
        /// This is the index of the bin below the level range of interest
        /// 
        /// It was determined when developing
        /// LnStatConfig on April 26, 2017.
        /// </summary>
        int                 _underBin;           // was "UnderBin"
        /// <summary>
        /// This is the index of the bin above the level range of interest
        /// 
        /// It was determined when developing 
        /// LnStatConfig on April 26, 2017.
        /// </summary>
        int                 _overBin;            // was "OverBin"
        /// <summary>
        /// This is the number of one percent aggregations that the client has set.
        /// 
        /// It was determined when developing
        /// LnStatConfig on April 26, 2017.
        /// </summary>
        float               _minPercent;         // was "MinPercent"
        /// <summary>
        /// This is the number  percent aggregations that the client
        /// has set.
        /// 
        /// It was determined when developing
        /// LnStatConfig on April 26, 2017.
        /// </summary>
        float               _maxPercent;         // was "MaxPercent"
        /// <summary>
        /// This is the number of weighted spectra to be computed over.  This
        /// is specified by the CLIENT.  Support is intended for 8 hour
        /// records at one second intervals.  This would
        /// be 28,800 records.
        /// 
        /// It was determined when developing
        /// LnStatConfig on April 26, 2017.
        /// Default value is kSpectra which is 200.
        /// </summary>
        int                 _numSpectra;         // was "NumSpectra"
        /// <summary>
        /// This is the large bag o' stuff from the Model 831C that we have
        /// yet to decide how to handle.  A lot of it is going to be
        /// superfluous, but we do need many of the values from this struct.
        /// </summary>
        LnStatConfig_t _lnStatConfig;
    }//END CLASS DEFINITION LnStatConfig
}
