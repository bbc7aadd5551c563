using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.VelveDor.Base;

namespace BrireTo.SDK.VelveDor.ViewModels.Dialogs
{
    public partial class UpdateProgressDialogViewModel
    {
        private ProgressEventArgs _lastProgress;

        /// <summary>
        /// The meter's last progress report; null before the first.
        /// </summary>
        public ProgressEventArgs LastProgress
        {
            get => _lastProgress;
            private set => RaiseAndSetIfChanged(ref _lastProgress, value);
        }

        /// <summary>
        /// The phase the update is in; null before the first report.
        /// </summary>
        public UpdateProgressStage Stage => _lastProgress?.Stage;

        /// <summary>
        /// Lets the dialog wait until its meter finished starting up.
        /// </summary>
        private async Task InitPropertiesAsync()
        {
            await Task.Yield();
            if (_meterVM is MeterViewModelBase meter && meter.Initialization != null)
            {
                await meter.Initialization.ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Follows the meter's progress reports while the dialog is active.
        /// </summary>
        private void InitOtherRXs(CompositeDisposable d)
        {
            if (_meterVM == null || d == null)
            {
                return;
            }

            Observable.FromEventPattern<ProgressEventArgs>(h => _meterVM.UpdateProgress += h, h => _meterVM.UpdateProgress -= h)
                .Subscribe(e =>
                {
                    LastProgress = e.EventArgs;
                    RaisePropertyChanged(nameof(Stage));
                })
                .DisposeWith(d);
        }
    }
}
