using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.MVVM;
using BrireTo.SDK.VelveDor.Interface;
using BrireTo.SDK.VelveDor.Utilities;

namespace BrireTo.SDK.VelveDor.ViewModels.Dialogs
{
    /// <summary>
    /// A meter the settings can be pushed to, and whether the user picked it.
    /// </summary>
    public class SelectableMeter : ReactiveObservableBase
    {
        private bool _selected;
        private string _status;

        public SelectableMeter(ISpartanMeterViewModel meter)
        {
            Meter = meter;
        }

        public ISpartanMeterViewModel Meter { get; }

        public string Name => Meter?.DisplayName;

        public bool Selected
        {
            get => _selected;
            set => RaiseAndSetIfChanged(ref _selected, value);
        }

        /// <summary>
        /// The meter's step, or outcome, of the push.
        /// </summary>
        public string Status
        {
            get => _status;
            set => RaiseAndSetIfChanged(ref _status, value);
        }
    }

    public partial class PushSettingsDialogViewModel
    {
        private SdSendCompletion _sendingError;
        private bool _secondaryBusy;
        private int _settingsIncrementalProgress;

        /// <summary>
        /// The meters the user can pick.
        /// </summary>
        public ObservableCollection<SelectableMeter> LocalMeters { get; } = new ObservableCollection<SelectableMeter>();

        /// <summary>
        /// The names of the meters picked, separated by commas.
        /// </summary>
        public string SelectedMeterNames => string.Join(", ", LocalMeters.Where(m => m.Selected).Select(m => m.Name));

        /// <summary>
        /// How the last push ended.
        /// </summary>
        public SdSendCompletion SendingError
        {
            get => _sendingError;
            set => RaiseAndSetIfChanged(ref _sendingError, value);
        }

        /// <summary>
        /// True while a push runs.
        /// </summary>
        public bool SecondaryBusy
        {
            get => _secondaryBusy;
            set => RaiseAndSetIfChanged(ref _secondaryBusy, value);
        }

        /// <summary>
        /// How far the push is, in percent.
        /// </summary>
        public int SettingsIncrementalProgress
        {
            get => _settingsIncrementalProgress;
            set => RaiseAndSetIfChanged(ref _settingsIncrementalProgress, value);
        }

        /// <summary>
        /// The meters the panel shows and has reached, that take settings files.
        /// </summary>
        private static IEnumerable<ISpartanMeterViewModel> PanelMeters() =>
            IoC.Get<DevicePanelViewModel>()?.deviceItemsInternal.ToList().Select(r => r.Meter).OfType<ISpartanMeterViewModel>()
                ?? Enumerable.Empty<ISpartanMeterViewModel>();

        /// <summary>
        /// The meter type of the settings files a meter takes: Mx21 for the x21 meters.
        /// </summary>
        private static MeterType MeterTypeOf(ISpartanMeterViewModel meter) =>
            meter.ConnectionManager.SupportsF12 ? MeterType.Mx21 : meter.ConnectionManager.DetailedMeterType;

        private void ClearLocalMeterSelections()
        {
            foreach (SelectableMeter meter in LocalMeters)
            {
                meter.Selected = false;
            }
            RaisePropertyChanged(nameof(SelectedMeterNames));
        }
    }
}
