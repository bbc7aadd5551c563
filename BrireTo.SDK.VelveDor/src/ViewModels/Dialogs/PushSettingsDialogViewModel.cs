/*
 * Runs a dialog that pushes a JSON settings file to a chosen set of meters. SelectFile asks for
 * the file through the file dialog service and reads it, turning a JsonException into a status.
 * When the dialog was opened without a type, it asks which meter type the file targets. It then
 * refills LocalMeters on the main thread with the matching panel meters, all checked.
 * Subscriptions made on activation keep MeterSelected and PushButtonEnabled in step with the
 * checks, the file and SecondaryBusy. ExecutePushToMeters snapshots the checked meters and resets
 * state, and PushToMeters sends them through a new PushSpartanSettings on a background task whose
 * events feed per-meter status and progress, while deactivation or disposal sets the cancel flags.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DynamicData;
using DynamicData.Binding;
using GalaSoft.MvvmLight.Command;
using Humanizer;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.MVVM;
using BrireTo.SDK.DalvaTor.ViewModels;
using BrireTo.SDK.LDDialogServiceStd.ViewModels;
using BrireTo.SDK.VelveDor.Interface;
using BrireTo.SDK.VelveDor.Utilities;
using BrireTo.SDK.VelveDor.ViewModels.FileManagement;
using Newtonsoft.Json;
using ReactiveUI;
using Splat;
using static BrireTo.SDK.MimeMex.Properties.Resources;

namespace BrireTo.SDK.VelveDor.ViewModels.Dialogs
{
    public partial class PushSettingsDialogViewModel : ReactiveObservableBase, BrireTo.SDK.LDDialogServiceStd.Interface.ICustomDialogViewModel
    {
        /// <summary>
        /// Meters to push, replaced whole by ExecutePushToMeters from the checked rows; the push
        /// task copies it before sending.
        /// </summary>
        private List<ISpartanMeterViewModel> _pushList;
        /// <summary>
        /// Full path of the chosen file; set only after the file has been read (and, when asked, a
        /// meter type picked), and cleared again once a push ends.
        /// </summary>
        private string _selectedPathFileName;
        /// <summary>
        /// Filter pairs a label with its patterns, separated by '|'. The first pair offers the JSON
        /// settings files (.json, .jset) the push reads; the second falls back to every file.
        /// </summary>
        private static readonly string SettingsFileFilter   = "SettingsFiles (*.json, *.jset)|*.json;*.jset|All Files (*.*)|*.*";
        private string _selectedFileName;
        private bool _pushButtonEnabled;
        private bool _fileSelected;
        private bool _meterSelected;
        private bool _isStatusVisible;
        private string _statusMessage;
        private string _settingsPushExcludeMessage;
        private string _cancelCloseButtonText;
        private bool _progressBarIsVisible;
        private bool? _result;
        private bool _isModal;
        /// <summary>
        /// Dialog-level cancel flag, reset to false before each push; the pusher keeps its own
        /// flag, which CancelInProgressPushes sets as well.
        /// </summary>
        private bool _cancelPush;
        /// <summary>
        /// True while the Cancel/Close button closes the dialog; false from the start of a push
        /// until its end state is restored.
        /// </summary>
        private bool _cancelCloseButtonIsClose;
        /// <summary>
        /// Type the file is pushed for; SelectFile overwrites it when _asksMeterType is set, and
        /// Mx21 turns on the last argument of PushSpartanSettingsAsync.
        /// </summary>
        private MeterType _meterType;
        /// <summary>
        /// Fixed at construction: true only when the dialog was opened with MeterType.Unknown.
        /// </summary>
        private readonly bool _asksMeterType;
        /// <summary>
        /// A new instance is made for each push and kept here so CancelInProgressPushes can reach
        /// it; null until the first push.
        /// </summary>
        private PushSpartanSettings Pusher;
        /// <summary>
        /// Rebuilt on each push from the folder of the selected file.
        /// </summary>
        private JsonSettingsFileIO _settingsFileInteractions;
        private RelayCommand<string> _selectFileCommand;
        private RelayCommand _pushToMetersCommand;
        private RelayCommand _checkAllCommand;
        private RelayCommand _clearAllCommand;
        private bool _isDisposed;

        /// <summary>
        /// Pushes to the meters of the panel: which meter type the file is for is asked once the
        /// file is chosen.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PushSettingsDialogViewModel()
            : this(MeterType.Unknown)
        {
        }

        /// <summary>
        /// Pushes files for meters of <paramref name="type"/> (Mx21 for the x21 meters, Spartan3 for
        /// the others).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PushSettingsDialogViewModel(MeterType type)
        {
            _meterType = type;
            // With Unknown the type is not known yet, so SelectFile will ask for it once a file is
            // read.
            _asksMeterType = type == MeterType.Unknown;
            _pushList = new List<ISpartanMeterViewModel>();
            _cancelCloseButtonText = LDStrings.Resources.Close_Word;
            _cancelCloseButtonIsClose = true;
            _selectFileCommand = new RelayCommand<string>(SelectFile);
            // The can-execute reads PushButtonEnabled, so the enabling subscription raises
            // RaiseCanExecuteChanged whenever it recomputes that value.
            _pushToMetersCommand = new RelayCommand(ExecutePushToMeters, () => PushButtonEnabled);
            _checkAllCommand = new RelayCommand(ExecuteCheckAll);
            _clearAllCommand = new RelayCommand(ExecuteClearAll);
            // Subscriptions are made on each activation and disposed with d on deactivation, which
            // also cancels any push in progress.
            this.WhenActivated(d => OnActivated(d));
        }


        public List<ISpartanMeterViewModel> PushList
        {
            get => _pushList;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _pushList, value);
        }

        public string SelectedPathFileName
        {
            get => _selectedPathFileName;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _selectedPathFileName, value);
        }

        public string SelectedFileName
        {
            get => _selectedFileName;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _selectedFileName, value);
        }

        /// <summary>
        /// Recomputed by the subscription as file &amp;&amp; meter &amp;&amp; !busy, and forced
        /// false once a push finishes.
        /// </summary>
        public bool PushButtonEnabled
        {
            get => _pushButtonEnabled;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _pushButtonEnabled, value);
        }

        /// <summary>
        /// False while a newly chosen file is read and the meter list refilled; true only after
        /// both have succeeded.
        /// </summary>
        public bool FileSelected
        {
            get => _fileSelected;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _fileSelected, value);
        }

        public bool MeterSelected
        {
            get => _meterSelected;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _meterSelected, value);
        }

        public bool IsStatusVisible
        {
            get => _isStatusVisible;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _isStatusVisible, value);
        }

        /// <summary>
        /// Written from the UI thread, from pool tasks and from the pusher's events, so the last
        /// write shown is the last to run.
        /// </summary>
        public string StatusMessage
        {
            get => _statusMessage;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _statusMessage, value);
        }

        public string SettingsPushExcludeMessage
        {
            get => _settingsPushExcludeMessage;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _settingsPushExcludeMessage, value);
        }

        /// <summary>
        /// Shows SecondaryOne while a push runs and Close_Word otherwise.
        /// </summary>
        public string CancelCloseButtonText
        {
            get => _cancelCloseButtonText;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _cancelCloseButtonText, value);
        }

        public bool ProgressBarIsVisible
        {
            get => _progressBarIsVisible;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _progressBarIsVisible, value);
        }

        // These properties are specific to implementing ICustomDialogViewModel
        public bool? Result
        {
            get => _result;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _result, value);
        }

        public bool IsModal
        {
            get => _isModal;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _isModal, value);
        }

        public bool CancelPush
        {
            get => _cancelPush;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _cancelPush, value);
        }

        public bool cancelCloseButtonIsClose
        {
            get => _cancelCloseButtonIsClose;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _cancelCloseButtonIsClose, value);
        }

        public RelayCommand<string> SelectFileCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _selectFileCommand;
        }

        public RelayCommand PushToMetersCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _pushToMetersCommand;
        }

        public RelayCommand CheckAllCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _checkAllCommand;
        }

        public RelayCommand ClearAllCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _clearAllCommand;
        }

        /// <summary>
        /// Stops the push: the meter being pushed to after the group it is sending, the others
        /// before they begin.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CancelInProgressPushes()
        {
            CancelPush = true;
            // Before the first push there is no pusher, so only the dialog's own flag is set.
            if (Pusher != null)
            {
                Pusher.CancelPush = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CheckAllMeters()
        {
            foreach (SelectableMeter meter in LocalMeters)
            {
                meter.Selected = true;
            }
            // SelectedMeterNames depends on the checks, so bindings are told it changed after
            // every row is checked.
            RaisePropertyChanged(nameof(SelectedMeterNames));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnActivated(CompositeDisposable d)
        {
            // Subscriptions first, then the disposable that cancels pushes when d is disposed at
            // deactivation.
            SetupSubscriptions(d);
            SetupDisposables(d);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SuppressMessage("Reliability", "CA2000: Dispose objects before losing scope", Justification = "<Pending>")]
        private async void PushToMeters()
        {
            // Not awaited here, so the Cancel text and progress bar may appear after the pusher
            // below has started; the push task waits for them, so they never land after its end.
            Task cancelShown = Task.Run(() =>
            {
                CancelCloseButtonText = SecondaryOne;
                ProgressBarIsVisible = true;
            });

            // A fresh pusher per push; once replaced, CancelInProgressPushes reaches only the
            // newest one.
            Pusher = new PushSpartanSettings();

            // The handlers read the Pusher field when each event fires and route messages to
            // OnUpdateProgress and progress to OnUpdateProgressBar.
            Pusher.SendMessage += (sender, e) => OnUpdateProgress(Pusher, e);
            Pusher.SendProgress += (sender, e) => OnUpdateProgressBar(Pusher, e);

            // The push runs on the thread pool and this method returns at once; every failure
            // inside is caught below, so the task never ends faulted.
            _ = Task.Run(async () =>
            {
                try
                {
                await cancelShown.ConfigureAwait(false);
                string message = LDStrings.Resources.DialogText_PushingSettings;

                // The meter-names macro in the template is replaced by SelectedMeterNames, the
                // names of the checked meters.
                message = message.Replace(Definitions.DialogText_PushSettingsMacro_MeterNames, SelectedMeterNames);

                StatusMessage = message;

                // The file is read again here through its own folder, with "Settings" and "jset";
                // a read or parse failure jumps to the catch block.
                _settingsFileInteractions = new JsonSettingsFileIO(System.IO.Path.GetDirectoryName(_selectedPathFileName), "Settings", "jset");
                await _settingsFileInteractions.GetFileContentsFromPath(_selectedPathFileName).PruneFileForFreeStandingClassicSettingsPathAsync().ConfigureAwait(false);

                // Account for a different serial number in the Spartan to the one in the File being pushed
                List<ISpartanMeterViewModel> sendingList = new();
                // Working on a copy keeps PushList in its checked order while the send order
                // changes.
                sendingList.AddRange(_pushList);
                // Only the first two entries are compared: with three meters where only the second
                // and third serial numbers differ, the list is left as it is.
                if ((_pushList.Count() > 1)
                    && (_selectedPathFileName.NotNullOrEmpty() && (_pushList[0].Meter.SerialNumber != _pushList[1].Meter.SerialNumber)))
                {
                    sendingList.ReverseList(); // Put the Spartan first inside the list so when the ok is received it pops off right away
                }

                // The status below is chosen from the pusher's ExceptionMessage and ExceptionCode
                // after this call returns.
                bool pushToMetersResult = await Pusher.PushSpartanSettingsAsync(sendingList, _settingsFileInteractions, _meterType == MeterType.Mx21).ConfigureAwait(false);

                // Now these settings are no longer needed. Lets reduce the chance of confusion and disalow another push with stale data by deselecting the file and meter.

                SelectedPathFileName = null;
                // Clearing the file name and the checks makes MeterSelected false through the
                // subscription, so stale data cannot be pushed again.
                SelectedFileName = null;
                if (LocalMeters != null)
                {
                    // Deselect all the meters
                    foreach (var item in LocalMeters)
                    {
                        item.Selected = false;
                    }
                }

                // disable the push button so we're clear and don't allow old information to be pushed
                _ = Task.Run(() =>
                {
                    // When SecondaryBusy later clears, the subscription recomputes file && meter
                    // && !busy, and with every meter unchecked the button stays disabled.
                    PushButtonEnabled = false;
                });

                // Enter the returned message into the dialog for the user. Then create a string to place into the StatusMessage. Single exit point on the text.
                if (Pusher.ExceptionMessage.NullOrEmpty())
                {
                    // Success needs both the pusher's code SDSEND_OK and SendingError still at the
                    // SDSEND_OK it was reset to before the push.
                    if (((SdSend)Pusher.ExceptionCode == SdSend.SDSEND_OK) && (SendingError == SdSendCompletion.SDSEND_OK))
                    {
                        StatusMessage = LDStrings.Resources.PushSettingsSucceededString;
                    }
                    else if ((SdSend)Pusher.ExceptionCode == SdSend.SDSEND_SEND_CANCELLED)
                    {
                        StatusMessage = LDStrings.Resources.Message_02612_UploadCanceled;
                    }
                    else if ((SdSend)Pusher.ExceptionCode == SdSend.SDSEND_COMM_ERROR)
                    {
                        StatusMessage = LDStrings.Resources.Message_02043;
                    }
                    else
                    {
                        // Any other code gets a detailed text joining the pusher's status,
                        // exception code and exception message, with SecondaryOne between the
                        // parts.
                        StatusMessage = LDStrings.Resources.DialogText_ExtendedPushResultCode + SecondaryOne + SecondaryOne + Definitions.DIAG_StatusDisplayMacro + Pusher.StatusMessage.ToString() +
                            SecondaryOne + LDStrings.Resources.DialogText_ExtendedPushExceptionCode + SecondaryOne + Pusher.ExceptionCode.ToString() + SecondaryOne +
                            LDStrings.Resources.DialogText_ExtendedPushExceptionMessage + SecondaryOne + Pusher.ExceptionMessage.ToString();
                    }
                }
                else
                {
                    // A non-empty exception message wins over any code and marks the send as a
                    // comm error.
                    StatusMessage = LDStrings.Resources.Message_01547_FailedSettingPush + SecondaryOne + Pusher.ExceptionMessage;
                    SendingError = SdSendCompletion.SDSEND_COMM_ERROR;
                }

                // Restores the Close state; clearing SecondaryBusy also re-runs the enabling
                // subscription.
                _ = Task.Run(() =>
                {
                    CancelCloseButtonText = LDStrings.Resources.Close_Word;
                    cancelCloseButtonIsClose = true;
                    SecondaryBusy = false;
                    ProgressBarIsVisible = false;
                });
                }
                catch (Exception ex)
                {
                    // A throw before the reset lines leaves the file and checks in place, so once
                    // busy clears the button can enable again for a retry.
                    StatusMessage = LDStrings.Resources.Message_01547_FailedSettingPush + SecondaryOne + ex.Message;
                    SendingError = SdSendCompletion.SDSEND_COMM_ERROR;
                    CancelCloseButtonText = LDStrings.Resources.Close_Word;
                    cancelCloseButtonIsClose = true;
                    SecondaryBusy = false;
                    ProgressBarIsVisible = false;
                }
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnUpdateProgress(PushSpartanSettings pusher, SettingsPushArgs e)
        {
            // The meter being pushed to shows each of its steps.
            SelectableMeter row = LocalMeters.FirstOrDefault(m => pusher.Current != null && ReferenceEquals(m.Meter, pusher.Current));
            if (row != null)
            {
                // Every message goes into the row's Status, whatever its command.
                row.Status = e.StatusMessage;
            }

            // Only start, done, send-ready and parameter errors change the dialog status;
            // status-ready and any other command leave it as it is.
            switch (e.SignalingCommand)
            {
                case VelveDor.Utilities.PushStatus.sPUSH_START:
                    {
                        StatusMessage = DialogText_PushingSettings;
                        break;
                    }
                case VelveDor.Utilities.PushStatus.sPUSH_DONE:
                    {
                        StatusMessage = DialogText_PushSettingsDone;
                        break;
                    }
                case VelveDor.Utilities.PushStatus.sSEND_READY:
                    {
                        StatusMessage = DialogText_BeginPushSettingsStatusBoxMessage;
                        break;
                    }
                case VelveDor.Utilities.PushStatus.sSTATUS_READY:
                    {
                        break;
                    }
                case VelveDor.Utilities.PushStatus.sPARAMETER_ERROR:
                    {
                        StatusMessage = e.StatusMessage;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnUpdateProgressBar(PushSpartanSettings pusher, ProgressPushArgs e)
        {
            // The progress number is shown as the status first.
            SettingsIncrementalProgress = e.UploadProgress;
            StatusMessage = SettingsIncrementalProgress.ToString();

            if (e.DialogOutput.NotNullOrEmpty())
            {
                // Any dialog output replaces that number from a pool task started after the number
                // was set.
                _ = Task.Run(() =>
                {
                    StatusMessage = e.DialogOutput.ToString();
                });
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClearAllMeters() => ClearLocalMeterSelections();

        public bool IsDisposed
        {
            get => _isDisposed;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => RaiseAndSetIfChanged(ref _isDisposed, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // The guard makes the cancel run only once, while base.Dispose is called on every
            // call.
            if (disposing && !IsDisposed)
            {
                CancelInProgressPushes();
                IsDisposed = true;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A meter is picked while any is checked; the push may start while a file and a meter are.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupSubscriptions(CompositeDisposable d)
        {
            // AutoRefresh re-emits the whole list when any row's Selected changes, so each check
            // or uncheck recomputes MeterSelected; an empty list gives false.
            LocalMeters.ToObservableChangeSet()
                .AutoRefresh(m => m.Selected)
                .ToCollection()
                .Subscribe(meters =>
                {
                    MeterSelected = meters.Any(m => m.Selected);
                    RaisePropertyChanged(nameof(SelectedMeterNames));
                })
                .DisposeWith(d);

            // Example: file and meter true with busy false enable the button; when a push sets
            // SecondaryBusy to true it turns off.
            this.WhenAnyValue(x => x.FileSelected, x => x.MeterSelected, x => x.SecondaryBusy, (file, meter, busy) => file && meter && !busy)
                .Subscribe(enabled =>
                {
                    PushButtonEnabled = enabled;
                    // Lets controls bound to the command re-query its can-execute.
                    _pushToMetersCommand.RaiseCanExecuteChanged();
                })
                .DisposeWith(d);
        }

        /// <summary>
        /// A dialog that goes away stops its push.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupDisposables(CompositeDisposable d)
        {
            Disposable.Create(CancelInProgressPushes).DisposeWith(d);
        }

        /// <summary>
        /// Asks for the settings file (titled <paramref name="hdrText"/>) in the application's data
        /// folder and reads it; a file that is no settings file is refused with the reason. Then the
        /// meter type the file is for is asked (when the dialog was opened without one), and the
        /// panel's meters of that type are listed, checked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private async void SelectFile(string hdrText)
        {
            // The dialog opens in the environment's LocalDataFolder; without an environment the
            // folder is left null.
            var fileDialog = new FileDialogViewModel
            {
                Title = hdrText,
                Filter = SettingsFileFilter,
                MultiSelect = false,
                DirectoryName = IoC.Get<ILdEnvironment>()?.LocalDataFolder,
            };
            // A cancelled or null result returns at once and keeps the previous selection.
            if (await Locator.Current.GetService<GlobalViewModel>().FileDialogService.ShowOpenDialog(fileDialog) != true)
            {
                return;
            }

            // A name without its folder is one of the folder the dialog shows.
            string fileName = System.IO.Path.Combine(fileDialog.DirectoryName ?? string.Empty, fileDialog.FullFileNames[0]);
            // Cleared before reading, so a file that fails to load leaves no file selected and the
            // push disabled.
            SelectedPathFileName = null;
            SelectedFileName = null;
            FileSelected = false;
            var settingsFile = new JsonSettingsFileIO(System.IO.Path.GetDirectoryName(fileName), "Settings", "jset");
            try
            {
                // Only JsonException is turned into a shown status.
                await settingsFile.GetFileContentsFromPath(fileName).PruneFileForFreeStandingClassicSettingsPathAsync().ConfigureAwait(false);
            }
            catch (JsonException ex)
            {
                StatusMessage = LDStrings.Resources.Message_01547_FailedSettingPush + SecondaryOne + ex.Message;
                IsStatusVisible = true;
                return;
            }

            // Only panel meters whose connection reports Spartan3 as the detailed type are
            // offered; a meter with no ConnectionManager is left out.
            List<ISpartanMeterViewModel> meters = PanelMeters().Where(m => m.ConnectionManager?.DetailedMeterType == MeterType.Spartan3).ToList();
            if (_asksMeterType)
            {
                // The types offered are the distinct MeterTypeOf values of those meters.
                var import = new ImportSettingsDialogViewModel(fileName, meters.Select(MeterTypeOf).Distinct());
                // Declining the type dialog leaves the file unselected, since it was cleared
                // above.
                if (await Sys.DialogService.ShowCustomModalDialog(import).ConfigureAwait(false) != true)
                {
                    return;
                }
                // The first type marked Selected in the import dialog becomes the push's meter
                // type.
                _meterType = import.AvailableMeterTypes.First(t => t.Selected).Type;
            }

            SelectedPathFileName = fileName;
            SelectedFileName = System.IO.Path.GetFileName(fileName);
            StatusMessage = null;
            IsStatusVisible = false;
            // LocalMeters is changed on the main thread, where its bindings live.
            await IoC.DispatcherHelper.BeginInvokeOnMainThread(() =>
            {
                LocalMeters.Clear();
                // Example: with _meterType Mx21, only meters whose MeterTypeOf is Mx21 become
                // rows.
                foreach (ISpartanMeterViewModel meter in meters.Where(m => MeterTypeOf(m) == _meterType))
                {
                    LocalMeters.Add(new SelectableMeter(meter));
                }
                CheckAllMeters();
            }).ConfigureAwait(false);
            // Set last, so the enabling subscription sees the file and the new checks together.
            FileSelected = true;
        }

        /// <summary>
        /// Pushes the file to the meters checked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExecutePushToMeters()
        {
            // Guards against calls made while the button state says no.
            if (!PushButtonEnabled)
            {
                return;
            }
            // Snapshots the checked rows; later check changes do not alter this push.
            PushList = LocalMeters.Where(m => m.Selected).Select(m => m.Meter).ToList();
            foreach (SelectableMeter meter in LocalMeters)
            {
                // Clears each row's old status before new messages arrive.
                meter.Status = null;
            }
            CancelPush = false;
            SendingError = SdSendCompletion.SDSEND_OK;
            // Busy disables the push button through the subscription for the duration of the push.
            SecondaryBusy = true;
            // The button now cancels instead of closing, until the push restores it.
            cancelCloseButtonIsClose = false;
            IsStatusVisible = true;
            PushToMeters();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExecuteCheckAll()
        {
            CheckAllMeters();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExecuteClearAll()
        {
            ClearAllMeters();
        }
    }
}
