using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Interface;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    /// <summary>
    /// Class audio_player.
    /// </summary>
    public abstract class AudioPlayer
    {
        /// <summary>
        /// The dead players
        /// </summary>
        private HashSet<ILDWavePlayer> _deadPlayers;
        /// <summary>
        /// The volume
        /// </summary>
        private double _volume;
        /// <summary>
        /// The player
        /// </summary>
        protected ILDWavePlayer _player;

        /// <summary>
        /// Occurs when [times updated].
        /// </summary>
        public event TimeUpdates TimesUpdated;

        /// <summary>
        /// Updates the times.
        /// </summary>
        /// <param name="args">The arguments.</param>
        protected void UpdateTimes(TimeUpdateEventArgs args)
        {
            // The null-conditional call reads the handler list once, so nothing is raised when
            // there are no subscribers, and a handler removed on another thread between the check
            // and the call does not cause a NullReferenceException.
            this.TimesUpdated?.Invoke(this, args);
        }

        /// <summary>
        /// Occurs when [playback ended].
        /// </summary>
        public event EventHandler PlaybackEnded;

        /// <summary>
        /// Sets the volume.
        /// </summary>
        /// <value>The volume.</value>
        public double Volume
        {
            // Volume has only a setter, so callers can change the level but cannot read it back
            // through this property.
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { }
        }
        /// <summary>
        /// Gets the position.
        /// </summary>
        /// <value>The position.</value>
        public virtual TimeSpan Position
        {
            // Position is virtual and write-only here, so a derived player can override how
            // seeking is applied.
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// Gets the length.
        /// </summary>
        /// <value>The length.</value>
        public virtual TimeSpan Length
        {
            // Length is a get-only auto-property, so it can only be assigned in a constructor
            // unless a derived class overrides it.
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get;
        }

        /// <summary>
        /// Pauses this instance.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void Pause()
        {
            Paused();
        }

        /// <summary>
        /// Stops this instance.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void Stop()
        {
            Stopped();
        }

        /// <summary>
        /// Resumes this instance.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void Resume()
        {
            Started();
        }

        /// <summary>
        /// Plays this instance.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void Play()
        {
            Started();
        }

        /// <summary>
        /// Protected abstract Paused method.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected abstract void Paused();

        /// <summary>
        /// Protected abstract Stopped method.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected abstract void Stopped();

        /// <summary>
        /// Protected abstract Started method.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected abstract void Started();

        /// <summary>
        /// Loads the specified buffer.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public abstract bool Load(byte[] buffer);

        /// <summary>
        /// Loads the specified source.
        /// </summary>
        /// <param name="source">The source.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public abstract bool Load(Stream source);

        /// <summary>
        /// Closes this instance.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void Close()
        {
        }

        /// <summary>
        /// Handles the PlaybackStopped event of the player control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void Player_PlaybackStopped(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Disposes of dead player.
        /// </summary>
        /// <param name="player">The player.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected virtual void DisposeOfDeadPlayer(ILDWavePlayer player)
        {
        }
    }
}
