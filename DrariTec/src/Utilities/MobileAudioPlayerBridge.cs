/*
 * Wraps the audio player of a SpartanFileViewModel as a bindable object. Each property reads or
 * writes the player directly, and the bridge raises change notifications so bound views read the
 * values again. Player events drive it from below: position ticks set Position, and the end of
 * playback refreshes everything. The play, pause, stop and record-selection calls drive it from
 * the view, then refresh every bound value. Record numbers index the SoundRecords of the file view
 * model's current file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.VelveDor.ViewModels;
using Xamarin.Forms;

namespace DrariTec.Utilities
{
    // This represents the audio playback controller that should be bound within
    // the mobile version of SpartanFilePlotVM.xaml

    public class MobileAudioPlayerBridge : INotifyPropertyChanged
    {
        /// <summary>
        /// The file view model that every member reaches the player and the current file through;
        /// it is set once, in the constructor.
        /// </summary>
        private SpartanFileViewModel _spartanFileVM;

        public event PropertyChangedEventHandler PropertyChanged;
        private void RaisePropertyChanged([CallerMemberName] string propName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
        }

        private DateTime lastSoundMove;

        public MobileAudioPlayerBridge(SpartanFileViewModel vm)
        {
            _spartanFileVM = vm;

            // Both player events are subscribed when the bridge is built, so it follows the player
            // from the start.
            _spartanFileVM.audioPlayer.PositionUpdated += AudioPlayer_PositionUpdated;
            _spartanFileVM.audioPlayer.AudioPlayerPlaybackFinishedNotification += OnPlaybackFinished;

            lastSoundMove = DateTime.Now;
        }

        /// <summary>
        /// Raises change notifications for every bound name, including names this class does not
        /// define.
        /// </summary>
        /// <summary>
        /// When the player has finished, every bound value is read again.
        /// </summary>
        private void OnPlaybackFinished(object sender, EventArgs e)
        {
            _raiseAll();
        }

        /// <summary>
        /// Raising every name in one pass lets the views refresh after any transport change,
        /// without tracking which values moved.
        /// </summary>
        private void _raiseAll()
        {
            RaisePropertyChanged("ElapsedTimeString");
            RaisePropertyChanged("NumPlayers");
            RaisePropertyChanged("CurrentSoundIndex");
            RaisePropertyChanged("Count");
            RaisePropertyChanged("JustStarted");
            RaisePropertyChanged("Finished");
            RaisePropertyChanged("Position"); // IPlottableWithSoundRecord, position value since the start of a stream
            RaisePropertyChanged("Length"); // num seconds of audio
            RaisePropertyChanged("Volume"); // System-level volume
            RaisePropertyChanged("PlaybackState");
        }

        /// <summary>
        /// Each position tick goes through the Position setter, which stores it on the player and
        /// raises a change for Position only.
        /// </summary>
        private void AudioPlayer_PositionUpdated(object sender, TimeUpdateEventArgs e)
        {
            Position = e.CurrentPosition;
        }

        /// <summary>
        /// A record number outside SoundRecords makes the indexer throw; no bounds check is made
        /// here.
        /// </summary>
        public void SelectSoundRecord(int recordNumber)
        {
            var record = _spartanFileVM.CurrentFile.SoundRecords[recordNumber];
            _spartanFileVM.audioPlayer.SelectSoundRecord(record);
        }

        /// <summary>
        /// Adds the record's start time to the metadata's ForcedSoundRecords list, creating the
        /// list first if it is null. It then selects the record and seeks. The seek comes after the
        /// selection, so the offset (in seconds) applies to the newly selected record.
        /// </summary>
        public void SelectSoundRecordAndPos(int recordNumber, double offset)
        {
            var record = _spartanFileVM.CurrentFile.SoundRecords[recordNumber];
            var time = (DateTimeOffset)record.StartTime;

            if (_spartanFileVM.CurrentFile.MetaData.ForcedSoundRecords is null)
            {
                _spartanFileVM.CurrentFile.MetaData.ForcedSoundRecords = new List<DateTimeOffset>();
            }

            _spartanFileVM.CurrentFile.MetaData.ForcedSoundRecords.Add(time);
            SelectSoundRecord(recordNumber);

            Position = offset;
        }

        /// <summary>
        /// Counts the records of the player's own current file, not of the file view model's
        /// CurrentFile that the index and the selection use.
        /// </summary>
        public int Count => _spartanFileVM.audioPlayer.CurrentFile.SoundRecords.Count;

        /// <summary>
        /// The index of the record selected in SoundRecords (-1 with none); setting it selects that
        /// record.
        /// </summary>
        public int CurrentSoundIndex
        {
            get => _spartanFileVM.CurrentFile.SoundRecords.IndexOf(_spartanFileVM.audioPlayer.CurrentRecord);
            // Selecting by index then refreshes every bound value, since the record, its length
            // and the position all change together.
            set
            {
                SelectSoundRecord(value);
                _raiseAll();
            }
        }

        /// <summary>
        /// Stopped, playing or paused.
        /// </summary>
        public LDPlaybackState PlaybackState => _spartanFileVM.audioPlayer.PlaybackState;

        /// <summary>
        /// Each transport call acts on the player first and then refreshes every bound value, so
        /// the state shown follows the player.
        /// </summary>
        public void Play()
        {
            _spartanFileVM.audioPlayer.Play();
            _raiseAll();
        }

        public void Stop()
        {
            _spartanFileVM.audioPlayer.Stop();
            _raiseAll();
        }

        public void Pause()
        {
            _spartanFileVM.audioPlayer.Pause();
            _raiseAll();
        }

        // in sec
        public double Position
        {
            get
            {
                return _spartanFileVM.audioPlayer.CurrentPosition;
            }
            set
            {
                _spartanFileVM.audioPlayer.CurrentPosition = value;
                RaisePropertyChanged();
            }
        }

        public double Length => _spartanFileVM.audioPlayer.Length;

        public double Volume
        {
            get
            {
                return _spartanFileVM.audioPlayer.Volume;
            }
            set
            {
                _spartanFileVM.audioPlayer.Volume = value;
                RaisePropertyChanged();
            }
        }
    }
}
