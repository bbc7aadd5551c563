using System;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.VelveDor.Utilities;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.VelveDor.Interface
{
    /// <summary>
    /// A meter of the device panel: its identity, its update state, and what the panel asks of it.
    /// </summary>
    public interface IMeterViewModel : ITabViewModel
    {
        string SerialNumber { get; }

        MeterType MeterType { get; }

        string DisplayName { get; }

        string Label { get; }

        /// <summary>
        /// The meter's class and key, put in front of notification keys; null when not known.
        /// </summary>
        string ClassAndKey { get; }

        /// <summary>
        /// The model the view model shows; null while no meter is attached.
        /// </summary>
        IMeterModel InnerDeviceModel { get; }

        #region Update

        UpdateProgressStage UpdateStage { get; }

        UpdateKind UpdateKind { get; }

        /// <summary>
        /// Version on the meter before the update.
        /// </summary>
        string OldVersion { get; }

        /// <summary>
        /// Version the update installs.
        /// </summary>
        string NewVersion { get; }

        /// <summary>
        /// How many downloads of the update failed.
        /// </summary>
        int FailedDownloadCounter { get; }

        /// <summary>
        /// Moves on with each step of the update's progress bar.
        /// </summary>
        int UpdateBarTicker { get; }

        event EventHandler<ProgressEventArgs> UpdateProgress;

        #endregion

        /// <summary>
        /// Shows a notification for the meter.
        /// </summary>
        void PostNotification(NotificationArgs args);

        /// <summary>
        /// Hands the meter a download progress report.
        /// </summary>
        void Download(JObject json);

        /// <summary>
        /// Shows the meter again after <see cref="ITabViewModel.HideMeter"/>.
        /// </summary>
        void UnhideMeter();

        void SetTabHeaderSelected(bool selected);

        /// <summary>
        /// Unbinds the view model from its meter after it was taken off the panel.
        /// </summary>
        void RemovedDisposable();
    }
}
