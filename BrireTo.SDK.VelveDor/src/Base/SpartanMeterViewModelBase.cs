/*
 * Holds one meter's readings and status as view-model state, and reacts to activation, panel and
 * change callbacks. Almost every property is a setter that stores into its own field, and its
 * attribute gives display units, precision or a duration or date format key. OnActive waits for
 * the initialization task before it ties activation disposables to the view model's lifetime.
 * OnGotPanel keeps at most one panel registration in a SerialDisposable, which Dispose releases.
 * OnPendingPanelRun starts the panel-update command only while no update is marked active.
 * ShowAlertStateColor maps an alert level to a colour string.
 */
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Humanizer;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Extensions;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.BraviRa.Utilities;
using BrireTo.SDK.LDDialogServiceStd.Core;
using BrireTo.SDK.ObviRa.Base;
using BrireTo.SDK.ObviRa.Interface;
using BrireTo.SDK.MimeMex;
using BrireTo.SDK.VelveDor.Interface;
using BrireTo.SDK.VelveDor.Utilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NodaTime;
using ReactiveUI;
using ReactiveUI.Legacy;
using UpdateType = BrireTo.SDK.LorvaDex.Core.UpdateType;

namespace BrireTo.SDK.VelveDor.Base
{
    public abstract partial class SpartanMeterViewModelBase : MeterViewModelBase,
        ISpartanMeterViewModel,
        IUpdateProgress
    {
        #region Synchronization vars

        /// <summary>
        /// Returned by the Initialization override and awaited by OnActive before activation
        /// disposables are registered. It is readonly, so it can only be set by its declaration or
        /// a constructor, and it never changes during the object's lifetime.
        /// </summary>
        private readonly Task _initialization;
        /// <summary>
        /// Written through the IsDisposed override setter.
        /// </summary>
        private bool _isDisposed;
        /// <summary>
        /// Written through the CalHistoryUpdatedOnActive setter.
        /// </summary>
        private bool _calHistoryUpdatedOnActive;

        #endregion Synchronization vars

        #region Info Panel Vars

        /// <summary>
        /// Colour text for the info panel, stored by the InfoPanelColor setter. It is separate from
        /// the Color value that ShowAlertStateColor writes.
        /// </summary>
        private string _infoPanelColor;
        /// <summary>
        /// Interval value stored by the InfoPanelInterval setter. The setter does not check its
        /// sign or range.
        /// </summary>
        private int _infoPanelInterval;

        #endregion Info Panel Vars

        #region Info Panel Observable Vars

        /// <summary>
        /// The setters store these observables but do not subscribe to them, so assigning one does
        /// nothing until some consumer reads the field.
        /// </summary>
        private IObservable<bool> _canUpdateDfuMode;
        private IObservable<bool> _canStartPanelUpdate;
        private IObservable<bool> _canStopPanelUpdate;

        /// <summary>
        /// These strings are separate from the InfoBlock1 to InfoBlock4 properties, which read the
        /// property helpers. Setting Block1String therefore does not change what InfoBlock1
        /// returns.
        /// </summary>
        private string _block1String;
        private string _block2String;
        private string _block3String;
        private string _block4String;

        #endregion Info Panel Observable Vars

        #region KvO Vars

        /// <summary>
        /// Count value stored by FileCountInd. It is separate from _fileCount, which OnFileChanged
        /// handlers update.
        /// </summary>
        private int _fileCountInd;
        /// <summary>
        /// Raw run-time value. RunTime formats it with the tsFormat duration key.
        /// </summary>
        private int _runTime;
        private int _dose1Config;
        /// <summary>
        /// Last stored dose mode. OnSampleStateChange passes this cached value to SetDoseModeTags
        /// without reading the meter again.
        /// </summary>
        private int _dose1Mode;

        /// <summary>
        /// Written by the AlertState setter. ShowAlertStateColor takes its level as a parameter and
        /// does not read this field.
        /// </summary>
        private int _alertState;
        private int _dose1Weight;
        private float _dose;
        private float _projectedDose;
        private float _leq;
        /// <summary>
        /// The BLE-related flags here are each set only through their own setters.
        /// </summary>
        private bool _bleAuthNeeded;
        private bool _isUsbConnection;
        private bool _stageChangeViaBleTransition;
        private float _batteryPercent;
        private float _batteryPercentMetric;
        private int _overload;
        /// <summary>
        /// Run mode stored as the SpartanRunState enum, not as a raw integer.
        /// </summary>
        private SpartanRunState _runMode;
        private int _meterRunStateChange1;
        private int _meterRunStateChange2;
        /// <summary>
        /// Option bits kept as an unsigned 32-bit value, so the top bit is not a sign bit.
        /// </summary>
        private uint _optionFlags;

        /// <summary>
        /// Four channel groups, Dos1 to Dos4, each with seven values: dose, P-dose, LAvg, Twa,
        /// PTwa, Lepd and PLepd. Their properties carry matching attributes, so a change to one
        /// channel's attributes normally has to be repeated for the other three.
        /// </summary>
        private float _dos1Dose;
        private float _dos1PDose;
        private float _dos1LAvg;
        private float _dos1Twa;
        private float _dos1PTwa;
        private float _dos1Lepd;
        private float _dos1PLepd;
        private float _dos2Dose;
        private float _dos2PDose;
        private float _dos2LAvg;
        private float _dos2Twa;
        private float _dos2PTwa;
        private float _dos2Lepd;
        private float _dos2PLepd;
        private float _dos3Dose;
        private float _dos3PDose;
        private float _dos3LAvg;
        private float _dos3Twa;
        private float _dos3PTwa;
        private float _dos3Lepd;
        private float _dos3PLepd;
        private float _dos4Dose;
        private float _dos4PDose;
        private float _dos4LAvg;
        private float _dos4Twa;
        private float _dos4PTwa;
        private float _dos4Lepd;
        private float _dos4PLepd;
        /// <summary>
        /// Two separate voltage fields with two setters. Both properties are tagged with the V
        /// unit, and neither setter updates the other.
        /// </summary>
        private float _batteryVoltage;
        private float _battVolts;
        /// <summary>
        /// Estimates shown through duration attributes with the literal formats 'HTotal' or 'Hf'
        /// instead of the tsFormat key.
        /// </summary>
        private float _estRunTime;
        private float _estRunTimeOff;
        private float _estMemRunTime;
        /// <summary>
        /// Free and total memory. Only TotMem has a unit attribute (MB, precision 0). FreeMem has
        /// none.
        /// </summary>
        private float _freeMem;
        private float _totMem;
        private float _calDelta;
        private float _lAeq;
        private float _lAIeq;
        private float _lCeq;
        private float _lCeq2;
        private float _lZeq;
        private float _lAS;
        private float _lCS;
        private float _lZS;
        private float _lAF;
        private float _lCF;
        private float _lZF;
        private float _lAI;
        private float _lCI;
        private float _lZI;
        private float _lAPeak;
        private float _lCPeak;
        private float _lZPeak;
        /// <summary>
        /// Unsigned time values. Start, stop and last calibration are formatted with the dtFormat
        /// key. MeterTime has no attribute and is stored as is.
        /// </summary>
        private uint _meterTime;
        private uint _startTime;
        private uint _stopTime;
        private uint _lastCalDate;
        /// <summary>
        /// Percentage, shown with the % unit through MotionPerc.
        /// </summary>
        private float _motionPerc;
        /// <summary>
        /// Overall levels in dB, one per weighting name, plus a C-minus-A overall value.
        /// </summary>
        private float _lAeqOverall;
        private float _lAIeqOverall;
        private float _lCeqOverall;
        private float _cMinusAOverall;
        private float _lZeqOverall;
        /// <summary>
        /// Minimum and maximum levels. Each float level is paired with a uint time formatted with
        /// dtFormat. Adding a new min or max needs both a level field and a time field to keep the
        /// pairs aligned.
        /// </summary>
        private float _lASMin;
        private uint _tASMin;
        private float _lASMax;
        private uint _tASMax;
        private float _lAPeakMax;
        private uint _tAPeakMax;
        private float _lCSMin;
        private uint _tCSMin;
        private float _lCSMax;
        private uint _tCSMax;
        private float _lCPeakMax;
        private uint _tCPeakMax;
        private float _lZSMin;
        private uint _tZSMin;
        private float _lZSMax;
        private uint _tZSMax;
        private float _lZPeakMax;
        private uint _tZPeakMax;
        private float _lAFMin;
        private uint _tAFMin;
        private float _lAFMax;
        private uint _tAFMax;
        private float _lAIMin;
        private uint _tAIMin;
        private float _lAIMax;
        private uint _tAIMax;
        private float _lCFMin;
        private uint _tCFMin;
        private float _lCFMax;
        private uint _tCFMax;
        private float _lCIMin;
        private uint _tCIMin;
        private float _lCIMax;
        private uint _tCIMax;
        private float _lZIMin;
        private uint _tZIMin;
        private float _lZIMax;
        private uint _tZIMax;
        private float _lZFMin;
        private uint _tZFMin;
        private float _lZFMax;
        private uint _tZFMax;
        /// <summary>
        /// Count and duration pairs. Durations use the tsFormat duration key and counts are plain
        /// integers. The Spl1 pair is declared duration first, while the others put the count
        /// first.
        /// </summary>
        private int _excdDurSpl1;
        private int _excdCountSpl1;
        private int _excdCountSpl2;
        private int _excdDurSpl2;
        private int _excdCountPeak1;
        private int _excdDurPeak1;
        private int _excdCountPeak2;
        private int _excdDurPeak2;
        private int _excdCountPeak3;
        private int _excdDurPeak3;
        /// <summary>
        /// SEL values in dB and in Pa squared per hour or per second. The 8 and 40 variants follow
        /// the same unit split.
        /// </summary>
        private float _sEL;
        private float _sELPa2h;
        private float _sEL8Pa2h;
        private float _sEL40Pa2h;
        private float _sELPa2s;
        private float _sEL8Pa2s;
        private float _sEL40Pa2s;
        /// <summary>
        /// Float arrays for the Oba properties. Each setter stores the array reference it receives.
        /// </summary>
        private float[] _obaLiveLeq;
        private float[] _obaMeasLeq;
        private float[] _obaLMax;
        private float[] _obaLMin;
        /// <summary>
        /// Current and capacity values with no unit attributes.
        /// </summary>
        private float _meterAvgCurrent;
        private float _meterCurrent;
        private float _batteryCap;
        /// <summary>
        /// Calibration history counters, stored by plain setters.
        /// </summary>
        private int _calHistoryNumber;
        private int _storedCalRecords;
        /// <summary>
        /// Timer values. TimerNextEventDate uses dFormat, TimeNextEventTime uses a literal time
        /// pattern, and MeasTimerRem uses tsFormat.
        /// </summary>
        private int _timerNextEventDate;
        private int _timeNextEventTime;
        private int _measTimerRem;
        /// <summary>
        /// Alarm units and LED texts, stored as strings with no attribute.
        /// </summary>
        private string _alarm1Units;
        private string _alarm2Units;
        private string _alarm1LED;
        private string _alarm2LED;
        /// <summary>
        /// Error bits are held as a signed int, while _indicators uses an unsigned int.
        /// </summary>
        private int _errorFlags;
        private string _accelData;
        private uint _indicators;
        private int _fileCount;
        private float _temperature;
        /// <summary>
        /// JSON array of files. OnFileListChanged replaces it by reference.
        /// </summary>
        private JArray _fileList;
        /// <summary>
        /// Version, date and serial strings. _serial feeds the SerialNumber override and falls back
        /// to the base value while it is null.
        /// </summary>
        private string _fwVersion;
        private string _bleFwVersion;
        private string _certDate;
        private string _mfgDate;
        private string _serial;
        /// <summary>
        /// Day-night and day-evening-night level fields, each with a dB attribute on its property.
        /// </summary>
        private float _ldn;
        private float _ldn_day;
        private float _ldn_night;
        private float _lden;
        private float _lden_day;
        private float _lden_evening;
        private float _lden_night;
        /// <summary>
        /// Six percentile-level fields, all shown in dB.
        /// </summary>
        private float _lnPercent1;
        private float _lnPercent2;
        private float _lnPercent3;
        private float _lnPercent4;
        private float _lnPercent5;
        private float _lnPercent6;
        /// <summary>
        /// Overload duration uses tsFormat, the count is a plain int, and the percentage uses the %
        /// unit.
        /// </summary>
        private int _overloadDuration;
        private int _overloadCount;
        private float _overloadPercentRuntime;

        /// <summary>
        /// Graph arrays whose properties also carry JsonFloatConversion.
        /// </summary>
        private float[] _overallGraphData;
        private float[] _liveGraphData;

        #endregion KvO Vars

        #region Info Panel ObservableAsProperty Vars

        /// <summary>
        /// Read by the InfoBlock1 to InfoBlock4 overrides. Until a helper is assigned, the matching
        /// property returns null.
        /// </summary>
        private ObservableAsPropertyHelper<string> _infoBlock1;
        private ObservableAsPropertyHelper<string> _infoBlock2;
        private ObservableAsPropertyHelper<string> _infoBlock3;
        private ObservableAsPropertyHelper<string> _infoBlock4;

        #endregion Info Panel ObservableAsProperty Vars

        #region Regular Vars

        /// <summary>
        /// Readonly helpers behind the SD card and firmware mismatch flags. While a helper is null,
        /// its property returns false.
        /// </summary>
        private readonly ObservableAsPropertyHelper<bool> _isSdCardInError;
        private readonly ObservableAsPropertyHelper<bool> _isSdCardPresent;
        private readonly ObservableAsPropertyHelper<bool> _isFirmwareFlashMismatch;
        /// <summary>
        /// Holds the current panel update registration. Replacing its inner disposable disposes the
        /// old one.
        /// </summary>
        private SerialDisposable _panelSub = new SerialDisposable();

        /// <summary>
        /// Read by OnPendingPanelRun. While it is true, a pending panel run does not execute the
        /// start command again.
        /// </summary>
        private bool _isPanelUpdateActive = false;

        /// <summary>
        /// Written through the Suspended setter.
        /// </summary>
        private bool _suspended;
        /// <summary>
        /// Last update type and file paths, each stored by its own setter. The UpdateType alias at
        /// the top of the file resolves this type to the LorvaDex.Core enum.
        /// </summary>
        private UpdateType _lastUpdateType;
        private string _lastFirmwareFilePath;
        private string _lastOptionsFilePath;
        /// <summary>
        /// Written by the IsDfuMode setter.
        /// </summary>
        private bool _isDfuMode;
        private UpdateType _updateType;
        /// <summary>
        /// Observables stored by setters and never subscribed in this file.
        /// </summary>
        private IObservable<Unit> _checkMeterRunState;
        private IObservable<int> _updateBarTimeout;
        private IObservable<int> _updateStageTimeout;
        private IObservable<bool> _checkInfoBlock1;
        private IObservable<bool> _checkInfoBlock2;
        private IObservable<bool> _checkInfoBlock3;
        private IObservable<bool> _checkInfoBlock4;
        /// <summary>
        /// Passed to SettingsList.AddCommands by OnBarRefreshSupportedChanged when bar refresh is
        /// reported as supported. If it has not been set by then, null is passed.
        /// </summary>
        private IObservable<bool> _checkPanelUpdate;
        /// <summary>
        /// BLE flags. _isBleDowngrade is written both by its setter and by OnSupportsBleChanged,
        /// and whichever runs last wins.
        /// </summary>
        private bool _useLegacyBle;
        private bool _isBleDisabled;
        private bool _isBleDowngrade;
        #endregion Regular Vars

        private CompositeDisposable _disposables;
        private int _activatedCount;
        private bool _sessionTimeSet;

        private float _mBytesPerSecond;

        #region Info Panel Commands
        /// <summary>
        /// Backing fields for the three virtual command getters. OnPendingPanelRun executes the
        /// start command through its property, so an override of StartPanelUpdateCommand is what
        /// runs.
        /// </summary>
        private ReactiveCommand<Unit, Unit> _startPanelUpdateCommand;
        private ReactiveCommand<Unit, Unit> _stopPanelUpdateCommand;
        private ReactiveCommand<Unit, Unit> _updateDfuModeCommand;

        #endregion Info Panel Commands


        /// <summary>
        /// Each subclass supplies the alert colour logic itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected abstract Task SetAlertStateColor();

        #region Overridden Properties

        /// <summary>
        /// Exposes the same task that OnActive awaits. Callers that await it finish at the same
        /// point as OnActive's registration step.
        /// </summary>
        public override Task Initialization
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _initialization;
        }

        /// <summary>
        /// Overrides only the setter and stores the value in _isDisposed.
        /// </summary>
        public override bool IsDisposed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _isDisposed = value;
        }

        #endregion Overridden Properties

        #region Properties

        /// <summary>
        /// Like most properties here, this setter stores the value in its field and raises no
        /// change notification of its own.
        /// </summary>
        public bool CalHistoryUpdatedOnActive
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _calHistoryUpdatedOnActive = value;
        }

        public string InfoPanelColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _infoPanelColor = value;
        }

        public int InfoPanelInterval
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _infoPanelInterval = value;
        }

        /// <summary>
        /// The setters for these observables are virtual, so a subclass can intercept the
        /// assignment before it reaches the field.
        /// </summary>
        public virtual IObservable<bool> CanUpdateDfuMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _canUpdateDfuMode = value;
        }

        public virtual IObservable<bool> CanStartPanelUpdate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _canStartPanelUpdate = value;
        }

        public virtual IObservable<bool> CanStopPanelUpdate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _canStopPanelUpdate = value;
        }

        /// <summary>
        /// Virtual setter for block text. It does not affect InfoBlock1, which reads _infoBlock1.
        /// </summary>
        public virtual string Block1String
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _block1String = value;
        }

        public virtual string Block2String
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _block2String = value;
        }

        public virtual string Block3String
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _block3String = value;
        }

        public virtual string Block4String
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _block4String = value;
        }

        public int FileCountInd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _fileCountInd = value;
        }

        /// <summary>
        /// Uses the tsFormat key, which OnKoMeterTimeFormatChanged targets. When the time format
        /// changes, the duration text of this property is produced again.
        /// </summary>
        [KoObservableDuration(format = "tsFormat")]
        public int RunTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _runTime = value;
        }

        /// <summary>
        /// Dose configuration stored as a raw integer. Dose1Mode below is the value that
        /// OnSampleStateChange later passes to SetDoseModeTags.
        /// </summary>
        public int Dose1Config
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dose1Config = value;
        }

        public int Dose1Mode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dose1Mode = value;
        }

        /// <summary>
        /// The stored level is not what sets Color. ShowAlertStateColor sets it from its parameter.
        /// </summary>
        public int AlertState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _alertState = value;
        }

        public int Dose1Weight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dose1Weight = value;
        }

        /// <summary>
        /// Dose has no unit attribute, unlike ProjectedDose, which carries the % unit.
        /// </summary>
        public float Dose
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dose = value;
        }

        [KoObservableWithUnits(units = "%")]
        public float ProjectedDose
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _projectedDose = value;
        }

        /// <summary>
        /// A single dB-tagged level. The many other level properties below use the same attribute.
        /// </summary>
        [KoObservableWithUnits(units = "dB")]
        public float Leq
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _leq = value;
        }

        public bool BleAuthNeeded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _bleAuthNeeded = value;
        }

        public bool IsUsbConnection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _isUsbConnection = value;
        }

        public bool StageChangeViaBleTransition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _stageChangeViaBleTransition = value;
        }

        /// <summary>
        /// BatteryPercent has no attribute, while BatteryPercentMetric passes the % unit with
        /// precision 0.
        /// </summary>
        public float BatteryPercent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _batteryPercent = value;
        }

        [KoObservableWithUnits(units = "%", precision = 0)]
        public float BatteryPercentMetric
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _batteryPercentMetric = value;
        }

        public int Overload
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _overload = value;
        }

        /// <summary>
        /// The setter takes the enum directly, so no integer range check happens here.
        /// </summary>
        public SpartanRunState RunMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _runMode = value;
        }

        /// <summary>
        /// Two separate run-state change values, stored independently.
        /// </summary>
        public int MeterRunStateChange1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _meterRunStateChange1 = value;
        }

        public int MeterRunStateChange2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _meterRunStateChange2 = value;
        }

        /// <summary>
        /// Unsigned option bits, stored as given.
        /// </summary>
        public uint OptionFlags
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _optionFlags = value;
        }

        /// <summary>
        /// The dose value has no attribute. Only the P-dose property of each channel sets
        /// greaterThan 999.
        /// </summary>
        public float Dos1Dose
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dos1Dose = value;
        }

        /// <summary>
        /// Values above 999 are flagged for display through the greaterThan attribute setting.
        /// </summary>
        [KoObservableWithUnits(units = "%", greaterThan = 999)]
        public float Dos1PDose
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dos1PDose = value;
        }

        /// <summary>
        /// All dB-level properties of channel 1 use the same plain dB attribute with no precision.
        /// </summary>
        [KoObservableWithUnits(units = "dB")]
        public float Dos1LAvg
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dos1LAvg = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float Dos1Twa
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dos1Twa = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float Dos1PTwa
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dos1PTwa = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float Dos1Lepd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dos1Lepd = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float Dos1PLepd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dos1PLepd = value;
        }

        /// <summary>
        /// Channel 2 repeats channel 1's layout and attributes property for property.
        /// </summary>
        public float Dos2Dose
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dos2Dose = value;
        }

        [KoObservableWithUnits(units = "%", greaterThan = 999)]
        public float Dos2PDose
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dos2PDose = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float Dos2LAvg
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dos2LAvg = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float Dos2Twa
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dos2Twa = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float Dos2PTwa
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dos2PTwa = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float Dos2Lepd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dos2Lepd = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float Dos2PLepd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dos2PLepd = value;
        }

        /// <summary>
        /// Channel 3 repeats the same layout and attributes.
        /// </summary>
        public float Dos3Dose
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dos3Dose = value;
        }

        [KoObservableWithUnits(units = "%", greaterThan = 999)]
        public float Dos3PDose
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dos3PDose = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float Dos3LAvg
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dos3LAvg = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float Dos3Twa
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dos3Twa = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float Dos3PTwa
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dos3PTwa = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float Dos3Lepd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dos3Lepd = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float Dos3PLepd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dos3PLepd = value;
        }

        /// <summary>
        /// Channel 4 repeats the same layout and attributes.
        /// </summary>
        public float Dos4Dose
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dos4Dose = value;
        }

        [KoObservableWithUnits(units = "%", greaterThan = 999)]
        public float Dos4PDose
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dos4PDose = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float Dos4LAvg
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dos4LAvg = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float Dos4Twa
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dos4Twa = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float Dos4PTwa
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dos4PTwa = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float Dos4Lepd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dos4Lepd = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float Dos4PLepd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dos4PLepd = value;
        }

        /// <summary>
        /// Both this and BattVolts write separate fields, so setting one leaves the other
        /// unchanged.
        /// </summary>
        [KoObservableWithUnits(units = "V")]
        public float BatteryVoltage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _batteryVoltage = value;
        }

        [KoObservableWithUnits(units = "V")]
        public float BattVolts
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _battVolts = value;
        }

        /// <summary>
        /// The format is a quoted literal, not the tsFormat key. These estimate properties are
        /// therefore not among those that OnKoMeterTimeFormatChanged re-notifies.
        /// </summary>
        [KoObservableDuration(format = "'HTotal'")]
        public float EstRunTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _estRunTime = value;
        }

        [KoObservableDuration(format = "'HTotal'")]
        public float EstRunTimeOff
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _estRunTimeOff = value;
        }

        /// <summary>
        /// Uses the 'Hf' literal rather than 'HTotal', unlike the two runtime estimates above.
        /// </summary>
        [KoObservableDuration(format = "'Hf'")]
        public float EstMemRunTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _estMemRunTime = value;
        }

        public float FreeMem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _freeMem = value;
        }

        [KoObservableWithUnits(units = "MB", precision = 0)]
        public float TotMem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _totMem = value;
        }

        /// <summary>
        /// CalDelta and LCeq2 ask for precision 2. The other dB properties give no precision.
        /// </summary>
        [KoObservableWithUnits(units = "dB", precision = 2)]
        public float CalDelta
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _calDelta = value;
        }

        /// <summary>
        /// Equivalent levels for each weighting name, all in dB.
        /// </summary>
        [KoObservableWithUnits(units = "dB")]
        public float LAeq
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lAeq = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LAIeq
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lAIeq = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LCeq
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lCeq = value;
        }

        [KoObservableWithUnits(units = "dB", precision = 2)]
        public float LCeq2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lCeq2 = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LZeq
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lZeq = value;
        }

        /// <summary>
        /// Slow, fast and impulse-named levels for the three weighting names, all in dB.
        /// </summary>
        [KoObservableWithUnits(units = "dB")]
        public float LAS
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lAS = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LCS
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lCS = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LZS
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lZS = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LAF
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lAF = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LCF
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lCF = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LZF
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lZF = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LAI
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lAI = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LCI
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lCI = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LZI
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lZI = value;
        }

        /// <summary>
        /// Peak levels for the three weighting names.
        /// </summary>
        [KoObservableWithUnits(units = "dB")]
        public float LAPeak
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lAPeak = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LCPeak
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lCPeak = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LZPeak
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lZPeak = value;
        }

        /// <summary>
        /// Stored with no format attribute, unlike StartTime and StopTime, which use dtFormat.
        /// </summary>
        public uint MeterTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _meterTime = value;
        }

        /// <summary>
        /// The uint is passed to the dtFormat date formatter. This setter does no conversion.
        /// </summary>
        [KoObservableDateTime(format = "dtFormat")]
        public uint StartTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _startTime = value;
        }

        [KoObservableDateTime(format = "dtFormat")]
        public uint StopTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _stopTime = value;
        }

        /// <summary>
        /// Formatted with dtFormat like the start and stop times.
        /// </summary>
        [KoObservableDateTime(format = "dtFormat")]
        public uint LastCalibration
        {
            // This property's name differs from its backing field, _lastCalDate.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lastCalDate = value;
        }

        /// <summary>
        /// Motion value shown with the % unit. The setter does not clamp it to 0 through 100.
        /// </summary>
        [KoObservableWithUnits(units = "%")]
        public float MotionPerc
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _motionPerc = value;
        }

        /// <summary>
        /// Overall levels for the measurement, separate from the live levels above.
        /// </summary>
        [KoObservableWithUnits(units = "dB")]
        public float LAeqOverall
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lAeqOverall = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LAIeqOverall
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lAIeqOverall = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LCeqOverall
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lCeqOverall = value;
        }

        /// <summary>
        /// C-minus-A overall value shown in dB. It is received as a value, not computed from
        /// LCeqOverall and LAeqOverall here.
        /// </summary>
        [KoObservableWithUnits(units = "dB")]
        public float CMinusAOverall
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _cMinusAOverall = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LZeqOverall
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lZeqOverall = value;
        }

        /// <summary>
        /// From here, each min or max level comes just before its dtFormat time property, one pair
        /// per weighting and response name.
        /// </summary>
        [KoObservableWithUnits(units = "dB")]
        public float LASMin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lASMin = value;
        }

        /// <summary>
        /// Time of the matching minimum, as a uint formatted with dtFormat.
        /// </summary>
        [KoObservableDateTime(format = "dtFormat")]
        public uint TASMin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _tASMin = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LASMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lASMax = value;
        }

        [KoObservableDateTime(format = "dtFormat")]
        public uint TASMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _tASMax = value;
        }

        /// <summary>
        /// Peak maximum and its time. The C and Z peaks repeat this pattern below.
        /// </summary>
        [KoObservableWithUnits(units = "dB")]
        public float LAPeakMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lAPeakMax = value;
        }

        [KoObservableDateTime(format = "dtFormat")]
        public uint TAPeakMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _tAPeakMax = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LCSMin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lCSMin = value;
        }

        [KoObservableDateTime(format = "dtFormat")]
        public uint TCSMin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _tCSMin = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LCSMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lCSMax = value;
        }

        [KoObservableDateTime(format = "dtFormat")]
        public uint TCSMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _tCSMax = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LCPeakMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lCPeakMax = value;
        }

        [KoObservableDateTime(format = "dtFormat")]
        public uint TCPeakMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _tCPeakMax = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LZSMin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lZSMin = value;
        }

        [KoObservableDateTime(format = "dtFormat")]
        public uint TZSMin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _tZSMin = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LZSMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lZSMax = value;
        }

        [KoObservableDateTime(format = "dtFormat")]
        public uint TZSMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _tZSMax = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LZPeakMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lZPeakMax = value;
        }

        [KoObservableDateTime(format = "dtFormat")]
        public uint TZPeakMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _tZPeakMax = value;
        }

        /// <summary>
        /// Fast and impulse min and max groups follow the same level-then-time layout as the slow
        /// groups.
        /// </summary>
        [KoObservableWithUnits(units = "dB")]
        public float LAFMin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lAFMin = value;
        }

        [KoObservableDateTime(format = "dtFormat")]
        public uint TAFMin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _tAFMin = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LAFMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lAFMax = value;
        }

        [KoObservableDateTime(format = "dtFormat")]
        public uint TAFMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _tAFMax = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LAIMin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lAIMin = value;
        }

        [KoObservableDateTime(format = "dtFormat")]
        public uint TAIMin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _tAIMin = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LAIMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lAIMax = value;
        }

        [KoObservableDateTime(format = "dtFormat")]
        public uint TAIMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _tAIMax = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LCFMin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lCFMin = value;
        }

        [KoObservableDateTime(format = "dtFormat")]
        public uint TCFMin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _tCFMin = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LCFMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lCFMax = value;
        }

        [KoObservableDateTime(format = "dtFormat")]
        public uint TCFMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _tCFMax = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LCIMin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lCIMin = value;
        }

        [KoObservableDateTime(format = "dtFormat")]
        public uint TCIMin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _tCIMin = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LCIMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lCIMax = value;
        }

        [KoObservableDateTime(format = "dtFormat")]
        public uint TCIMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _tCIMax = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LZIMin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lZIMin = value;
        }

        [KoObservableDateTime(format = "dtFormat")]
        public uint TZIMin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _tZIMin = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LZIMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lZIMax = value;
        }

        [KoObservableDateTime(format = "dtFormat")]
        public uint TZIMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _tZIMax = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LZFMin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lZFMin = value;
        }

        [KoObservableDateTime(format = "dtFormat")]
        public uint TZFMin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _tZFMin = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LZFMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lZFMax = value;
        }

        [KoObservableDateTime(format = "dtFormat")]
        public uint TZFMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _tZFMax = value;
        }

        /// <summary>
        /// Exceedance duration formatted with tsFormat, so it is reformatted when the meter time
        /// format changes.
        /// </summary>
        [KoObservableDuration(format = "tsFormat")]
        public int ExcdDurSpl1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _excdDurSpl1 = value;
        }

        /// <summary>
        /// Plain integer counts. They are not linked to the duration properties.
        /// </summary>
        public int ExcdCountSpl1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _excdCountSpl1 = value;
        }

        public int ExcdCountSpl2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _excdCountSpl2 = value;
        }

        [KoObservableDuration(format = "tsFormat")]
        public int ExcdDurSpl2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _excdDurSpl2 = value;
        }

        public int ExcdCountPeak1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _excdCountPeak1 = value;
        }

        [KoObservableDuration(format = "tsFormat")]
        public int ExcdDurPeak1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _excdDurPeak1 = value;
        }

        public int ExcdCountPeak2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _excdCountPeak2 = value;
        }

        [KoObservableDuration(format = "tsFormat")]
        public int ExcdDurPeak2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _excdDurPeak2 = value;
        }

        public int ExcdCountPeak3
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _excdCountPeak3 = value;
        }

        [KoObservableDuration(format = "tsFormat")]
        public int ExcdDurPeak3
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _excdDurPeak3 = value;
        }

        /// <summary>
        /// SEL in dB. The following SEL properties use pressure-squared-time units.
        /// </summary>
        [KoObservableWithUnits(units = "dB")]
        public float SEL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _sEL = value;
        }

        /// <summary>
        /// The unit text embeds HTML sup tags around the exponent 2. Hour units are used here and
        /// second units below.
        /// </summary>
        [KoObservableWithUnits(units = "Pa<sup>2</sup>h")]
        public float SELPa2h
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _sELPa2h = value;
        }

        [KoObservableWithUnits(units = "Pa<sup>2</sup>h")]
        public float SEL8Pa2h
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _sEL8Pa2h = value;
        }

        [KoObservableWithUnits(units = "Pa<sup>2</sup>h")]
        public float SEL40Pa2h
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _sEL40Pa2h = value;
        }

        [KoObservableWithUnits(units = "Pa<sup>2</sup>s")]
        public float SELPa2s
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _sELPa2s = value;
        }

        [KoObservableWithUnits(units = "Pa<sup>2</sup>s")]
        public float SEL8Pa2s
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _sEL8Pa2s = value;
        }

        [KoObservableWithUnits(units = "Pa<sup>2</sup>s")]
        public float SEL40Pa2s
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _sEL40Pa2s = value;
        }

        /// <summary>
        /// The setter keeps the caller's array reference, so later writes into that array change
        /// what this property holds.
        /// </summary>
        [KoObservableArray]
        public float[] ObaLiveLeq
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _obaLiveLeq = value;
        }

        [KoObservableArray]
        public float[] ObaMeasLeq
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _obaMeasLeq = value;
        }

        [KoObservableArray]
        public float[] ObaLMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _obaLMax = value;
        }

        [KoObservableArray]
        public float[] ObaLMin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _obaLMin = value;
        }

        /// <summary>
        /// Current and capacity values are stored with no unit attribute.
        /// </summary>
        public float MeterAvgCurrent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _meterAvgCurrent = value;
        }

        public float MeterCurrent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _meterCurrent = value;
        }

        public float BatteryCap
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _batteryCap = value;
        }

        /// <summary>
        /// Calibration history counters are independent fields with no cross-checks.
        /// </summary>
        public int CalHistoryNumber
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _calHistoryNumber = value;
        }

        public int StoredCalRecords
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _storedCalRecords = value;
        }

        /// <summary>
        /// An int value with the dFormat date key, while the other date properties use uint.
        /// </summary>
        [KoObservableDateTime(format = "dFormat")]
        public int TimerNextEventDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _timerNextEventDate = value;
        }

        /// <summary>
        /// The format string is passed through literally; note that it uses m, a single lowercase m.
        /// </summary>
        [KoObservableDateTime(format = "'HH:m:s'")]
        public int TimeNextEventTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _timeNextEventTime = value;
        }

        /// <summary>
        /// Remaining measurement time uses the tsFormat duration key.
        /// </summary>
        [KoObservableDuration(format = "tsFormat")]
        public int MeasTimerRem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _measTimerRem = value;
        }

        /// <summary>
        /// Alarm unit and LED texts are stored exactly as received.
        /// </summary>
        public string Alarm1Units
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _alarm1Units = value;
        }

        public string Alarm2Units
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _alarm2Units = value;
        }

        public string Alarm1LED
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _alarm1LED = value;
        }

        public string Alarm2LED
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _alarm2LED = value;
        }

        /// <summary>
        /// ErrorFlags is signed, so a set top bit reads as a negative number.
        /// </summary>
        public int ErrorFlags
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _errorFlags = value;
        }

        /// <summary>
        /// Accelerometer text is stored as a raw string with no parsing.
        /// </summary>
        public string AccelData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _accelData = value;
        }

        public uint Indicators
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _indicators = value;
        }

        /// <summary>
        /// Also written by OnFileCountChanged after truncating a float.
        /// </summary>
        public int FileCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _fileCount = value;
        }

        /// <summary>
        /// Temperature has no unit attribute.
        /// </summary>
        public float Temperature
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _temperature = value;
        }

        /// <summary>
        /// Also written by OnFileListChanged.
        /// </summary>
        public JArray FileList
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _fileList = value;
        }

        /// <summary>
        /// The property names FwVer and BleFwVer differ from their fields, _fwVersion and
        /// _bleFwVersion.
        /// </summary>
        public string FwVer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _fwVersion = value;
        }

        public string BleFwVer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _bleFwVersion = value;
        }

        public string CertDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _certDate = value;
        }

        public string MfgDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _mfgDate = value;
        }

        /// <summary>
        /// Overrides both accessors. Setting a value hides the base serial, and setting null makes
        /// the getter return base.SerialNumber again.
        /// </summary>
        public override string SerialNumber
        {
            // For example, after SerialNumber is set to "A1" the getter returns "A1". After it is
            // set back to null, it returns whatever the base property returns.
            get => _serial ?? base.SerialNumber;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _serial = value;
        }

        /// <summary>
        /// Day-night and day-evening-night levels, each a separate dB property.
        /// </summary>
        [KoObservableWithUnits(units = "dB")]
        public float LDN
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _ldn = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LDN_Day
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _ldn_day = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LDN_Night
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _ldn_night = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LDEN
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lden = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LDEN_Day
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lden_day = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LDEN_Evening
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lden_evening = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LDEN_Night
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lden_night = value;
        }

        /// <summary>
        /// Six percentile levels. The percentile each one stands for is not set here.
        /// </summary>
        [KoObservableWithUnits(units = "dB")]
        public float LnPercent1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lnPercent1 = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LnPercent2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lnPercent2 = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LnPercent3
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lnPercent3 = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LnPercent4
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lnPercent4 = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LnPercent5
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lnPercent5 = value;
        }

        [KoObservableWithUnits(units = "dB")]
        public float LnPercent6
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lnPercent6 = value;
        }

        /// <summary>
        /// Overload duration uses tsFormat, like the exceedance durations.
        /// </summary>
        [KoObservableDuration(format = "tsFormat")]
        public int OverloadDuration
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _overloadDuration = value;
        }

        public int OverloadCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _overloadCount = value;
        }

        /// <summary>
        /// Percentage of runtime, shown with the % unit.
        /// </summary>
        [KoObservableWithUnits(units = "%")]
        public float OverloadPercentRuntime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _overloadPercentRuntime = value;
        }

        /// <summary>
        /// These arrays carry both the observable-array and float-conversion attributes, so the
        /// JSON values are converted to floats when bound.
        /// </summary>
        [KoObservableArray]
        [JsonFloatConversion]
        public float[] OverallGraphData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _overallGraphData = value;
        }

        /// <summary>
        /// Same attributes as OverallGraphData, and it also stores the given array reference.
        /// </summary>
        [KoObservableArray]
        [JsonFloatConversion]
        public float[] LiveGraphData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _liveGraphData = value;
        }

        /// <summary>
        /// The info blocks read through the property helpers and return null until those helpers
        /// are created.
        /// </summary>
        public override string InfoBlock1 => _infoBlock1?.Value;

        /// <summary>
        /// Same null behaviour as InfoBlock1, through its own helper.
        /// </summary>
        public override string InfoBlock2 => _infoBlock2?.Value;

        public override string InfoBlock3 => _infoBlock3?.Value;

        public override string InfoBlock4 => _infoBlock4?.Value;

        #region Regular Properties

        /// <summary>
        /// The null-conditional read gives false while the helper is unassigned, because the
        /// default for bool is false.
        /// </summary>
        public bool IsSdCardInError
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isSdCardInError?.Value ?? default;
        }

        public bool IsSdCardPresent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isSdCardPresent?.Value ?? default;
        }

        public bool IsFirmwareFlashMismatch
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isFirmwareFlashMismatch?.Value ?? default;
        }

        /// <summary>
        /// Replacing the SerialDisposable does not dispose the old instance, so any registration it
        /// holds stays live. Dispose only releases whatever _panelSub refers to at that moment.
        /// </summary>
        public SerialDisposable PanelSub
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _panelSub = value;
        }

        /// <summary>
        /// OnPendingPanelRun reads this flag. While it stays true, pending runs never start the
        /// panel update.
        /// </summary>
        public bool IsPanelUpdateActive
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _isPanelUpdateActive = value;
        }

        /// <summary>
        /// Stored by this setter only.
        /// </summary>
        public bool Suspended
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _suspended = value;
        }

        public ISpartanMeterModel MyModel
        {
            // Returns null when the underlying model does not implement ISpartanMeterModel, so
            // callers must check for null before use.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Model as ISpartanMeterModel;
        }

        /// <summary>
        /// Stored without validation, and independent of UpdateType below.
        /// </summary>
        public UpdateType LastUpdateType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lastUpdateType = value;
        }

        /// <summary>
        /// Paths are stored as given, with no check that the file exists.
        /// </summary>
        public string LastFirmwareFilePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lastFirmwareFilePath = value;
        }

        public string LastOptionsFilePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lastOptionsFilePath = value;
        }

        /// <summary>
        /// Stored by this setter only.
        /// </summary>
        public bool IsDfuMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _isDfuMode = value;
        }

        /// <summary>
        /// The property shares its name with its type. The UpdateType alias at the top selects the
        /// LorvaDex.Core type.
        /// </summary>
        public UpdateType UpdateType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _updateType = value;
        }

        /// <summary>
        /// Observables stored by setters. None of them is subscribed in this file.
        /// </summary>
        public IObservable<Unit> CheckMeterRunState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _checkMeterRunState = value;
        }

        public IObservable<int> UpdateBarTimeout
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _updateBarTimeout = value;
        }

        public IObservable<int> UpdateStageTimeout
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _updateStageTimeout = value;
        }

        /// <summary>
        /// One check observable for each info block, each stored in its own field.
        /// </summary>
        public IObservable<bool> CheckInfoBlock1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _checkInfoBlock1 = value;
        }

        public IObservable<bool> CheckInfoBlock2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _checkInfoBlock2 = value;
        }

        public IObservable<bool> CheckInfoBlock3
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _checkInfoBlock3 = value;
        }

        public IObservable<bool> CheckInfoBlock4
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _checkInfoBlock4 = value;
        }

        /// <summary>
        /// Feeds _checkPanelUpdate, which OnBarRefreshSupportedChanged hands to SettingsList. It
        /// has to be set before bar refresh is reported as supported, or null is passed.
        /// </summary>
        public IObservable<bool> CheckPanelUpdate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _checkPanelUpdate = value;
        }

        /// <summary>
        /// BLE flags set directly. IsBleDowngrade can later be overwritten by OnSupportsBleChanged.
        /// </summary>
        public bool UseLegacyBle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _useLegacyBle = value;
        }

        public bool IsBleDisabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _isBleDisabled = value;
        }

        public bool IsBleDowngrade
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _isBleDowngrade = value;
        }

        /// <summary>
        /// The getter returns the field as is. Executing it while the field is still null throws a
        /// NullReferenceException.
        /// </summary>
        public virtual ReactiveCommand<Unit, Unit> StartPanelUpdateCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _startPanelUpdateCommand;
        }

        public virtual ReactiveCommand<Unit, Unit> StopPanelUpdateCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _stopPanelUpdateCommand;
        }

        public virtual ReactiveCommand<Unit, Unit> UpdateDfuModeCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _updateDfuModeCommand;
        }

        #endregion Regular Properties

        #endregion Properties

        #region Methods

        /// <summary>
        /// The base version does nothing. Overrides receive the cached dose mode from
        /// OnSampleStateChange.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void SetDoseModeTags(int doseMode)
        {

        }

        #endregion Methods

        #region Overridden Methods

        #region Dispose()
        /// <summary>
        /// Releases the panel registration before the base teardown runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Only on explicit disposal. On the finalizer path, with disposing false, managed
            // objects such as _panelSub are left alone.
            if (disposing)
            {
                // The null-conditional covers the case where PanelSub was set to null.
                _panelSub?.Dispose();
            }

            // Runs for both values of disposing, so base cleanup always happens.
            base.Dispose(disposing);
        }

        #endregion Dispose()

        #region ActivatableViewModel methods
        /// <summary>
        /// After registration, disposing Disposables also disposes d and ends its subscriptions
        /// together with the view model.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private async void OnActive(CompositeDisposable d)
        {
            // Waits for initialization before tying the activation disposables to the view model's
            // lifetime. Because the method is async void, an exception from the initialization
            // task is raised on the synchronization context instead of reaching the caller.
            await _initialization;
            // Registration happens only after initialization completes, so if the view deactivates
            // while initialization is still pending, d is added to Disposables later than the
            // deactivation.
            d.DisposeWith(Disposables);
        }

        /// <summary>
        /// The registration is made with this view model and a null second argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnGotPanel(bool obj)
        {
            if (obj)
            {
                // Assigning to a SerialDisposable disposes the previous registration, so at most
                // one panel registration is live at a time. A false value leaves any existing
                // registration in place rather than clearing it.
                _panelSub.Disposable = PanelInfoCommand.RegisterForUpdates(this, null);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPendingPanelRun(bool obj)
        {
            // Starts the panel update only when no update is already running and the debug panel
            // is on BLE. This guards against executing the start command a second time while one
            // run is still active.
            if (!_isPanelUpdateActive
                    && IsDebugPanelBle)
            {
                // The command's observable is cold, so Execute does nothing until it is
                // subscribed. The subscription is not kept, so it cannot be cancelled from here
                // and any error it raises is not observed at this call site.
                StartPanelUpdateCommand.Execute(Unit.Default).Subscribe();
            }
        }

        /// <summary>
        /// The flag value is ignored. Every notification restarts the remaining-time timer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSetTimerRemaining(bool obj)
        {
            SetTimerRemainingTimer();
        }

        /// <summary>
        /// The flag value is ignored. Every notification runs the check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCheckTimerRemaining(bool obj)
        {
            CheckRstStTimer();
        }

        #endregion ActivatableViewModel methods

        #region ISupportActivation

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCommSucceededStatusChanged(bool obj)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPanelStatusChanged(bool y)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFileCountChanged(float z)
        {
            // The count arrives as a float and is truncated toward zero by the cast, so 3.9
            // becomes 3. A value above int.MaxValue or a NaN gives an unspecified result, because
            // the conversion is unchecked.
            FileCount = (int)z;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFloatValueChanged(float z)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFloatValue2Changed(float y)
        {
        }

        /// <summary>
        /// Stores the reference through the FileList setter. A null array is stored as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFileListChanged(JArray y)
        {
            FileList = y;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnStartTimeChanged(uint y)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSupportsBleChanged(bool z)
        {
            // The downgrade flag is the inverse of the reported BLE support, so a meter reporting
            // no BLE support is treated as a BLE downgrade. The value is overwritten on every
            // change and never merged with earlier state.
            _isBleDowngrade = !z;
        }

        /// <summary>
        /// The flag value is ignored, so both true and false trigger re-notification.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnKoMeterTimeFormatChanged(bool z)
        {
            // The duration format changed, so every bound property that uses the tsFormat key is
            // re-notified so its text is formatted again.
            this.NotifyKoProperties(".tsFormat");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnBarRefreshSupportedChanged(bool b)
        {
            if (b)
            {
                // The panel-update check is added to the settings commands only when bar refresh
                // is supported. A false value removes nothing that was added before, and repeated
                // true values call AddCommands again.
                SettingsList.AddCommands(_checkPanelUpdate);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnBruTypeChanged(int s)
        {
        }

        /// <summary>
        /// The flag value is ignored, so both sample-state transitions re-apply the tags.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSampleStateChange(bool b)
        {
            // Re-applies the dose mode tags from the last stored dose mode whenever the sample
            // state changes. This uses the cached field, not a fresh read from the meter.
            SetDoseModeTags(_dose1Mode);
        }

        /// <summary>
        /// Writes Color directly from the parameter and does not update _alertState. For example,
        /// an input of 4 matches no branch and gives "#28a745".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowAlertStateColor(int alertState)
        {
            // Maps the alert state to a display colour: 3 is gray, 2 is red, 1 is amber, and every
            // other value, including 0 and negatives, falls through to green. Adding a new alert
            // level means adding a branch here before the final default, or it will also show as
            // green.
            Color = alertState == 3 ? "gray"
                    : alertState == 2 ? "red"
                    : alertState == 1 ? "#ffc107"
                    : "#28a745";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFlagChanged(bool y)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFlagCountChanged(ValueTuple<bool, int> z)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnJsonResponse(JsonResponse x)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnRawResponse(RawResponse raw)
        {
        }

        #endregion ISupportActivation

        #endregion Overridden Methods
    }
}
