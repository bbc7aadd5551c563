using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Input;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.MetaData;
using BrireTo.SDK.LorvaDex.MVVM;
using BrireTo.SDK.LorvaDex.Utilities;
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.VelveDor.ViewModels
{
    /// <summary>
    /// A Spartan measurement file as the views use it: its sound records and its metadata.
    /// </summary>
    public class SpartanFile
    {
        public SpartanFile(ISpartanRecord record)
        {
            Record = record ?? throw new ArgumentNullException(nameof(record));
            MetaData = (record as ILDRecordWithMetaRecord<SpartanMetaRecord>)?.MetaRec ?? new SpartanMetaRecord();
        }

        public ISpartanRecord Record { get; }

        public IList<SpartanSoundRecord> SoundRecords => Record.SoundRecords ?? (Record.SoundRecords = new List<SpartanSoundRecord>());

        public SpartanMetaRecord MetaData { get; }
    }

    /// <summary>
    /// The numbers of a record that the phone shows, in the lines MainPageViewModel reads back:
    /// what the record holds (brief, statistics, log) first, the total run time in seconds on line
    /// 6 and the sound exposure level last.
    /// </summary>
    public class MobileFileHandler
    {
        /// <summary>
        /// The numbers, one item per line.
        /// </summary>
        public string Summary { get; set; }

        /// <summary>
        /// The numbers of <paramref name="record"/>, each from the record's values: the sound
        /// exposure level is the one its file gives, "Invalid" where it gives none.
        /// </summary>
        public static string Describe(ILDRecord record)
        {
            if (record == null)
            {
                return string.Empty;
            }

            CultureInfo culture = CultureInfo.InvariantCulture;
            var spartan = record as SpartanRecord;
            int entries = spartan?.NumberTimeHistoryRecords ?? 0;
            var holds = new List<string> { "Brief" };
            if (spartan != null && spartan.LnData.Ln != null && spartan.LnData.Ln.Any(IsLevel))
            {
                holds.Add("Statistics");
            }
            if (entries > 0)
            {
                holds.Add("Log");
            }

            DateTime start = DateTimeOffset.FromUnixTimeSeconds(record.StartTimeSeconds).LocalDateTime;
            long stopSeconds = spartan != null && spartan.OverallData.stopTime != 0 ? spartan.OverallData.stopTime : record.StartTimeSeconds + (long)record.RunTimeSeconds;
            DateTime stop = DateTimeOffset.FromUnixTimeSeconds(stopSeconds).LocalDateTime;
            // a file without the levels block leaves them unread, with no run time
            float sel = spartan?.ModOverallData.runTime > 0 ? spartan.ModOverallData.SEF.level : float.NaN;
            var text = new StringBuilder();
            text.Append(string.Join(", ", holds)).Append('\n');
            text.Append("Model: ").Append(record.ModelName).Append(", serial number ").Append(record.SerialNumber).Append('\n');
            text.Append("Start: ").Append(start.ToString("G", culture)).Append('\n');
            text.Append("Stop: ").Append(stop.ToString("G", culture)).Append('\n');
            text.Append("Leq: ").Append(IsLevel(record.Leq) ? record.Leq.ToString("F1", culture) + " dB" : "Invalid").Append('\n');
            text.Append("Total time: ").Append(record.RunTimeSeconds.ToString(culture)).Append('\n');
            text.Append("Time history: ").Append(entries.ToString(culture)).Append(" entries\n");
            text.Append(IsLevel(sel) ? "SEL (dB):   " + sel.ToString("F1", culture) + " dB" : "SEL: Invalid");
            text.Append('\n');
            return text.ToString();
        }

        private static bool IsLevel(float level) => !float.IsNaN(level) && level > SPLConstants.INVALID_MEAS_FLOAT;
    }

    /// <summary>
    /// Plays the sound records of a Spartan file through the platform's wave player (the one
    /// registered), and reports where the playback is. A record is played from the wave file its
    /// first recording is converted to, as an export converts it, in the data store's files folder.
    /// </summary>
    public class SpartanAudioPlayer : IDisposable
    {
        private readonly ILDWavePlayer _player;
        private double _volume = 1.0;
        private double _offset;
        private DateTime? _playingSince;
        private Stream _stream;

        public SpartanAudioPlayer(ILDWavePlayer player)
        {
            _player = player;
            if (_player != null)
            {
                _player.TickUpdate += (s, e) => PositionUpdated?.Invoke(this, new TimeUpdateEventArgs(CurrentPosition));
                _player.PlaybackStopped += (s, e) =>
                {
                    _offset = 0;
                    _playingSince = null;
                    AudioPlayerPlaybackFinishedNotification?.Invoke(this, EventArgs.Empty);
                };
            }
        }

        /// <summary>
        /// Raised as the playback goes on, with the seconds played.
        /// </summary>
        public event EventHandler<TimeUpdateEventArgs> PositionUpdated;

        /// <summary>
        /// Raised when a playback ended.
        /// </summary>
        public event EventHandler AudioPlayerPlaybackFinishedNotification;

        /// <summary>
        /// The file whose records are played.
        /// </summary>
        public SpartanFile CurrentFile { get; set; }

        /// <summary>
        /// The record selected.
        /// </summary>
        public SpartanSoundRecord CurrentRecord { get; private set; }

        /// <summary>
        /// Where the wave player is: stopped, playing or paused.
        /// </summary>
        public LDPlaybackState PlaybackState => _player?.PlaybackState ?? LDPlaybackState.Stopped;

        /// <summary>
        /// Seconds played from the start of the record; setting it moves the playback there (the
        /// listeners hear of the position from the player's ticks).
        /// </summary>
        public double CurrentPosition
        {
            get => _offset + (_playingSince.HasValue ? (DateTime.UtcNow - _playingSince.Value).TotalSeconds : 0);
            set
            {
                double position = Math.Max(0, Math.Min(value, Length));
                _offset = position;
                if (_playingSince.HasValue)
                {
                    _playingSince = DateTime.UtcNow;
                }
                if (_player != null)
                {
                    _player.CurrentTime = TimeSpan.FromSeconds(position);
                }
            }
        }

        /// <summary>
        /// Seconds of sound in the record selected.
        /// </summary>
        public double Length => _player != null && _stream != null ? _player.TotalTime.TotalSeconds : CurrentRecord?.Duration ?? 0;

        /// <summary>
        /// The volume, from 0 to 1.
        /// </summary>
        public double Volume
        {
            get => _volume;
            set
            {
                _volume = Math.Max(0, Math.Min(1, value));
                if (_player != null)
                {
                    _player.Volume = (float)_volume;
                }
            }
        }

        /// <summary>
        /// Readies <paramref name="record"/> for playing, from its start.
        /// </summary>
        public void SelectSoundRecord(SpartanSoundRecord record)
        {
            Stop();
            CurrentRecord = record;
            _stream?.Dispose();
            _stream = null;
            if (record?.Recordings.Count > 0 && _player != null && _player.CanAccess)
            {
                _stream = new MemoryStream(File.ReadAllBytes(WaveFileOf(record)), false);
                _player.Init(_stream, false);
                _player.Volume = (float)_volume;
            }
        }

        /// <summary>
        /// Converts the first recording of <paramref name="record"/> into a wave file,
        /// "&lt;data file&gt;_SREC&lt;number&gt;_1.wav", and gives its path.
        /// </summary>
        private string WaveFileOf(SpartanSoundRecord record)
        {
            string name = $"{Path.GetFileNameWithoutExtension(CurrentFile?.Record.DataFileName)}_SREC{record.Number}";
            var converter = new SpartanSoundRecordConverter(IoC.Get<IDataStoreProvider>(), name, true,
                new[] { record.StartTime.ToString("o", CultureInfo.InvariantCulture) });
            JObject written = JObject.Parse(JsonConvert.SerializeObject(record, converter));
            return (string)written["Recordings"][0]["File"];
        }

        public void Play()
        {
            if (_player == null || _stream == null)
            {
                return;
            }

            _player.Play();
            _playingSince = DateTime.UtcNow;
        }

        public void Pause()
        {
            if (_player == null)
            {
                return;
            }

            _offset = CurrentPosition;
            _playingSince = null;
            _player.Pause();
        }

        public void Stop()
        {
            _offset = 0;
            _playingSince = null;
            _player?.Stop();
        }

        public void Dispose()
        {
            Stop();
            _stream?.Dispose();
            _stream = null;
        }
    }

    /// <summary>
    /// One opened Spartan record on the phone: its text summary, its plots and its sound.
    /// </summary>
    public class SpartanFileViewModel : ReactiveObservableBase
    {
        private ILDRecord _record;
        private SpartanFile _currentFile;
        private object _leftBinding;
        private object _rightBinding;
        private bool _leftPlotVisible;
        private bool _rightPlotVisible;
        private bool _briefSelected;
        private bool _statisticsSelected;
        private bool _logSelected;
        private bool _isMeasurementOpenedRecord = true;
        private bool _numbersVisible;
        private int _selectedInternalRecords;

        public SpartanFileViewModel()
        {
            audioPlayer = new SpartanAudioPlayer(IoC.Get<ILDWavePlayer>());
            ViewClosingCommand = new RelayCommand<object>(_ => CloseView());
        }

        /// <summary>
        /// The record shown.
        /// </summary>
        public ILDRecord record
        {
            get => _record;
            set => RaiseAndSetIfChanged(ref _record, value);
        }

        /// <summary>
        /// The record as a Spartan file; null for records of other meters.
        /// </summary>
        public SpartanFile CurrentFile
        {
            get => _currentFile;
            private set => RaiseAndSetIfChanged(ref _currentFile, value);
        }

        public MobileFileHandler _mobileFileHandler { get; } = new MobileFileHandler();

        public SpartanAudioPlayer audioPlayer { get; }

        public object LeftBinding
        {
            get => _leftBinding;
            set => RaiseAndSetIfChanged(ref _leftBinding, value);
        }

        public object RightBinding
        {
            get => _rightBinding;
            set => RaiseAndSetIfChanged(ref _rightBinding, value);
        }

        public bool LeftPlotVisible
        {
            get => _leftPlotVisible;
            set => RaiseAndSetIfChanged(ref _leftPlotVisible, value);
        }

        public bool RightPlotVisible
        {
            get => _rightPlotVisible;
            set => RaiseAndSetIfChanged(ref _rightPlotVisible, value);
        }

        public bool BriefSelected
        {
            get => _briefSelected;
            set => RaiseAndSetIfChanged(ref _briefSelected, value);
        }

        public bool StatisticsSelected
        {
            get => _statisticsSelected;
            set => RaiseAndSetIfChanged(ref _statisticsSelected, value);
        }

        public bool LogSelected
        {
            get => _logSelected;
            set => RaiseAndSetIfChanged(ref _logSelected, value);
        }

        /// <summary>
        /// Whether the record shown is a measurement the user opened (rather than one spanning
        /// several, which gets its events listed).
        /// </summary>
        public bool IsMeasurementOpenedRecord
        {
            get => _isMeasurementOpenedRecord;
            set => RaiseAndSetIfChanged(ref _isMeasurementOpenedRecord, value);
        }

        /// <summary>
        /// Whether the numbers are shown rather than the plots.
        /// </summary>
        public bool NumbersVisible
        {
            get => _numbersVisible;
            set => RaiseAndSetIfChanged(ref _numbersVisible, value);
        }

        /// <summary>
        /// Which of the file's records is shown.
        /// </summary>
        public int selectedInternalRecords
        {
            get => _selectedInternalRecords;
            set => RaiseAndSetIfChanged(ref _selectedInternalRecords, value);
        }

        /// <summary>
        /// Closes the view of the record: the sound stops and the plots go.
        /// </summary>
        public ICommand ViewClosingCommand { get; }

        /// <summary>
        /// Takes the summary, file and sound of <see cref="record"/>.
        /// </summary>
        public void InitializeFromRecord()
        {
            CurrentFile = _record is ISpartanRecord spartan ? new SpartanFile(spartan) : null;
            audioPlayer.CurrentFile = CurrentFile;
            audioPlayer.SelectSoundRecord(CurrentFile?.SoundRecords.FirstOrDefault());
            _mobileFileHandler.Summary = MobileFileHandler.Describe(_record);
        }

        /// <summary>
        /// Binds the plots: the time history on the left, the intervals on the right, each shown
        /// when the record has any.
        /// </summary>
        public void JustCreatePlots()
        {
            ISpartanRecord spartan = CurrentFile?.Record;
            LeftBinding = spartan?.TimeHistory;
            RightBinding = spartan?.Intervals;
            LeftPlotVisible = spartan?.TimeHistory?.Count > 0;
            RightPlotVisible = spartan?.Intervals?.Count > 0;
        }

        /// <summary>
        /// Shows the numbers of the record.
        /// </summary>
        public void ViewNumbers()
        {
            NumbersVisible = true;
        }

        private void CloseView()
        {
            audioPlayer.Stop();
            NumbersVisible = false;
            LeftPlotVisible = false;
            RightPlotVisible = false;
            LeftBinding = null;
            RightBinding = null;
        }
    }

    /// <summary>
    /// The plots open on the phone; the view tells when it is shown and when it closes.
    /// </summary>
    public class ExistingPlotsViewModel : ReactiveObservableBase
    {
        private bool _isViewOpen;

        public ExistingPlotsViewModel()
        {
            ViewSelectedCommand = new RelayCommand<object>(_ => IsViewOpen = true);
            ViewClosingCommand = new RelayCommand<object>(_ => IsViewOpen = false);
        }

        public bool IsViewOpen
        {
            get => _isViewOpen;
            set => RaiseAndSetIfChanged(ref _isViewOpen, value);
        }

        public ICommand ViewSelectedCommand { get; }

        public ICommand ViewClosingCommand { get; }
    }

    /// <summary>
    /// The measurement files opened to be plotted together.
    /// </summary>
    public class OpenFivesPlotViewModel : ReactiveObservableBase
    {
        public ObservableCollection<SpartanFileViewModel> Files { get; } = new ObservableCollection<SpartanFileViewModel>();

        /// <summary>
        /// Puts <paramref name="files"/> in place of the files open.
        /// </summary>
        public void LoadMeasurementFile(List<SpartanFileViewModel> files)
        {
            Files.Clear();
            foreach (SpartanFileViewModel file in files ?? new List<SpartanFileViewModel>())
            {
                Files.Add(file);
            }
        }
    }
}
