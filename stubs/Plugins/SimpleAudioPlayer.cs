// Stand-in for the Plugin.SimpleAudioPlayer phone plug-in (not served here). It plays no sound:
// it keeps what a player knows (the loaded length, the position, playing or not, the volume) and
// moves the position with the clock while "playing", ending playback at the end of the sound.
using System;
using System.Diagnostics;
using System.IO;

namespace Plugin.SimpleAudioPlayer
{
    public interface ISimpleAudioPlayer : IDisposable
    {
        event EventHandler PlaybackEnded;
        double Duration { get; }
        double CurrentPosition { get; }
        double Volume { get; set; }
        bool IsPlaying { get; }
        bool Load(Stream audioStream);
        void Play();
        void Pause();
        void Stop();
        void Seek(double position);
    }

    public static class CrossSimpleAudioPlayer
    {
        public static ISimpleAudioPlayer Current { get; } = new SilentAudioPlayer();

        public static ISimpleAudioPlayer CreateSimpleAudioPlayer() => new SilentAudioPlayer();
    }

    /// <summary>
    /// A player without a speaker. A loaded WAV stream gives the length from its header (bytes
    /// per second); any other stream has length 0.
    /// </summary>
    public class SilentAudioPlayer : ISimpleAudioPlayer
    {
        private readonly Stopwatch _clock = new Stopwatch();
        private double _startPosition;

        public event EventHandler PlaybackEnded;

        public double Duration { get; private set; }

        public double CurrentPosition
        {
            get
            {
                var position = _startPosition + _clock.Elapsed.TotalSeconds;
                if (_clock.IsRunning && position >= Duration)
                {
                    _clock.Reset();
                    _startPosition = Duration;
                    PlaybackEnded?.Invoke(this, EventArgs.Empty);
                    return Duration;
                }
                return Math.Min(position, Duration);
            }
        }

        public double Volume { get; set; } = 1.0;

        public bool IsPlaying
        {
            get
            {
                var _ = CurrentPosition;
                return _clock.IsRunning;
            }
        }

        public bool Load(Stream audioStream)
        {
            Stop();
            Duration = WaveDuration(audioStream);
            return audioStream != null;
        }

        public void Play()
        {
            if (_startPosition >= Duration)
                _startPosition = 0;
            _clock.Restart();
        }

        public void Pause()
        {
            _startPosition = CurrentPosition;
            _clock.Reset();
        }

        public void Stop()
        {
            _clock.Reset();
            _startPosition = 0;
        }

        public void Seek(double position)
        {
            var running = _clock.IsRunning;
            _startPosition = Math.Max(0, Math.Min(position, Duration));
            _clock.Reset();
            if (running)
                _clock.Start();
        }

        public void Dispose() => Stop();

        private static double WaveDuration(Stream stream)
        {
            if (stream == null || !stream.CanRead)
                return 0;
            var bytes = new MemoryStream();
            stream.CopyTo(bytes);
            var data = bytes.ToArray();
            // RIFF header: byte rate at offset 28; the sample data follows the header (44 bytes).
            if (data.Length < 44 || data[0] != 'R' || data[1] != 'I' || data[2] != 'F' || data[3] != 'F')
                return 0;
            var byteRate = BitConverter.ToInt32(data, 28);
            return byteRate > 0 ? (data.Length - 44) / (double)byteRate : 0;
        }
    }
}
