/*
 * Turns a successful data-file download into an opened measurement. A message handler adds the
 * downloaded records to the device panel's current project. The newest active record of that
 * project then opens in a file view model: its summary gains an LAV line or event totals, its
 * plots are built, and the open-files page is shown. All project and view work is queued on the
 * main thread. The panel must be set through devicePanelViewModel, and the navigation service
 * through _navigationService, before any message arrives.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Views;
using BrireTo.SDK.LorvaDex;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.VelveDor.ViewModels;
using BrireTo.SDK.VelveDor.ViewModels.Dialogs;
using DrariTec.Connection;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace DrariTec.ViewModels
{
    /// <summary>
    /// Opens the newest active record of the current project whenever the file manager reports a
    /// downloaded file translated.
    /// </summary>
    public class MainPageViewModel : ViewModelBase
    {
        public INavigationService _navigationService;

        public DrariTecConnectionService mobileConnService;

        private DevicePanelViewModel _devicePanel;
        public DevicePanelViewModel devicePanelViewModel { set => _devicePanel = value; }

        /// <summary>
        /// Holds at most one view model, the measurement open now; each open replaces it and closes
        /// the old one.
        /// </summary>
        private List<SpartanFileViewModel> openFileVMs;

        public void Initialize()
        {

        }

        /// <summary>
        /// Registers this instance for every MessagePayload sent on the default messenger.
        /// </summary>
        public MainPageViewModel(SimpleIoc container)
        {
            Messenger.Default.Register<MessagePayload>(this, ProcessMessage);
        }

        /// <summary>
        /// The records of a translated download join the current project, and its newest opens.
        /// </summary>
        void ProcessMessage(MessagePayload notificationMessage)
        {
            // Only OpenDataFileSuccess messages whose Target is a sequence of records get through;
            // any other message is dropped.
            if (notificationMessage.MessageName != Messages.OpenDataFileSuccess || !(notificationMessage.Target is IEnumerable<ILDRecord> records))
            {
                return;
            }

            Device.BeginInvokeOnMainThread(() =>
            {
                // With no project yet, one is made as the panel's command makes it.
                if (_devicePanel.CurrentProject == null)
                {
                    _devicePanel.AddNewProjectDlgCommand.Execute(null);
                }

                foreach (var record in records)
                {
                    _devicePanel.CurrentProject.Files.Add(record);
                }
            });
            // Called after the additions are queued. The open queues its own work on the main
            // thread too, so that work runs after the records have been added.
            ShowNewestMeasurement();
        }

        /// <summary>
        /// Opens a record of the current project the same way as the newest.
        /// </summary>
        public void OpenRecord(ILDRecord record)
        {
            ShowNewestMeasurement(record);
        }


        /// <summary>
        /// Without a chosen record, the newest active record opens. With one, the chosen record
        /// opens, but only if the current project has at least one active record.
        /// </summary>
        void ShowNewestMeasurement(ILDRecord chosen = null) {
            var files = new List<ILDRecord>();

            Device.BeginInvokeOnMainThread(() =>
            {
                var projectOpen = _devicePanel.CurrentProject;


                foreach (ILDRecord f in projectOpen.Files)
                {
                    if (f.IsActive)
                    {
                        files.Add(f);
                    }
                }

                if (files.Count > 0)
                {
                    // Once the list is ordered by DateComparer, its last element is taken as the
                    // newest.
                    files.Sort(new DateComparer());
                    var newest = chosen ?? files[files.Count - 1];
                    SpartanFileViewModel vm = null;

                    // A record with the same start time as the one already open reuses that view
                    // model instead of building a new one.
                    if (openFileVMs != null && openFileVMs.Count > 0 && openFileVMs[0].record.Time_Start == newest.Time_Start)
                    {
                        // its numbers are made again, as the LAV line is appended to them
                        vm = openFileVMs[0];
                        vm.InitializeFromRecord();
                    }
                    else
                    {
                        // The instance is keyed by start time and model name. SimpleIoc builds one
                        // view model per distinct key and returns the cached one when the same key
                        // comes again.
                        vm = SimpleIoc.Default.GetInstance<SpartanFileViewModel>(string.Format("{0}-{1}", newest.Time_Start, newest.ModelName));
                        vm.record = newest;
                        vm.InitializeFromRecord();
                    }

                    vm.LeftBinding = null;
                    vm.RightBinding = null;
                    vm.LeftPlotVisible = false;
                    vm.RightPlotVisible = false;

                    var existingPlotsVM = SimpleIoc.Default.GetInstance<ExistingPlotsViewModel>();
                    // The existing-plots view is closed before the new file loads, and selected
                    // again after navigation.
                    existingPlotsVM.ViewClosingCommand.Execute(existingPlotsVM);

                    if (vm != null)
                    {
                        // The summary text decides, case-insensitively, which sections show: each
                        // flag is set when its word appears anywhere in the text.
                        vm.BriefSelected = vm._mobileFileHandler.Summary.ToLower().Contains("brief");
                        vm.StatisticsSelected = vm._mobileFileHandler.Summary.ToLower().Contains("statistics");
                        vm.LogSelected = vm._mobileFileHandler.Summary.ToLower().Contains("log");

                        // The exposure calculation runs for the record opened, read as the
                        // statistics record.
                        if (newest != null)
                        {
                            // The record is written to JSON and read back as the measurement
                            // record type, so only the public properties the two share carry over.
                            var recordJson = JsonConvert.SerializeObject(newest);
                            var measurementRecord = JsonConvert.DeserializeObject<IMxxMeasurementRecord>(recordJson);

                            // An over-time record gets one line per tag from the event totals,
                            // then the [IGNORE] marker, and no LAV line.
                            if (measurementRecord.OverTime)
                            {
                                vm.IsMeasurementOpenedRecord = false;
                                foreach (var kvp in measurementRecord.EventTotalsByTagID)
                                {
                                    vm._mobileFileHandler.Summary += string.Format("\nEvents for tag \"{0}\" (ID: {1})", kvp.Key, kvp.Value.NumOccurrences);
                                }

                                vm._mobileFileHandler.Summary += "[IGNORE]";
                            }
                            else
                            {
                                // If we have values for both Results and Total time is non-zero,
                                // calculate the Lav
                                var strOut = vm._mobileFileHandler.Summary;
                                // Only the last line is checked for the SEL value. Trailing
                                // newlines are trimmed first, so a closing newline does not leave
                                // that line empty.
                                var strWorking = strOut.TrimEnd('\n');
                                var outputLines = strWorking.Split(new string[] { "\n" }, StringSplitOptions.None);
                                var lastLine = outputLines[outputLines.Length - 1];
                                double sel = 0;
                                double totalSec = 0;

                                bool succeeded = false;

                                if (lastLine.Trim() == "SEL: Invalid")
                                {
                                    succeeded = true;
                                    vm._mobileFileHandler.Summary += String.Format("\nLAV: Invalid\r\n");
                                }
                                else
                                {
                                    // The SEL number is read from after the first 12 characters,
                                    // up to the first space. A shorter last line gives an invalid
                                    // LAV.
                                    if (lastLine.Length >= 12 && double.TryParse(lastLine.Substring(12).Split(' ')[0], out sel))
                                    {
                                        // The total time is taken only from a summary of exactly
                                        // eight lines, from the text after the first colon of its
                                        // sixth line.
                                        if (outputLines.Length == 8)
                                        {
                                            if (double.TryParse(outputLines[5].Split(':')[1].Trim().Replace("\r", ""), out totalSec))
                                            {
                                                if (!double.IsNaN(totalSec))
                                                {
                                                    // 60 * 480 is 28800 seconds, or eight hours. For
                                                    // example, SEL 100 over 2880 s gives log10(0.1) =
                                                    // -1, so LAV = 100 + 30 = 130.0 dB; over exactly
                                                    // 28800 s, LAV equals SEL.
                                                    var lav = sel - 30 * Math.Log10(totalSec / (60 * 480));
                                                    vm._mobileFileHandler.Summary += String.Format("\nLAV: {0:F1} dB\r\n", lav);
                                                    succeeded = true;
                                                }
                                            }
                                        }
                                    }
                                }

                                // Any failed parse, a last line that is too short, or a summary of
                                // another length ends here with an invalid LAV.
                                if (!succeeded)
                                {
                                    vm._mobileFileHandler.Summary += "\nLAV: Invalid\r\n";
                                }
                            }
                        }

                        // Plots and numbers are built only after the summary is complete, so they
                        // include the appended lines.
                        vm.JustCreatePlots();
                        vm.ViewNumbers();


                        var list = new List<SpartanFileViewModel>();
                        list.Add(vm);

                        // The previously open view model is closed before the new one-element list
                        // takes its place.
                        if (openFileVMs?.Count > 0)
                        {
                            // need to call close for this view model here just to make sure its fully closed and everything.
                            openFileVMs[0].ViewClosingCommand.Execute(openFileVMs[0]);
                            openFileVMs = null;
                        }

                        openFileVMs = list;
                        vm.selectedInternalRecords = 0;
                        SimpleIoc.Default.GetInstance<OpenFivesPlotViewModel>().LoadMeasurementFile(list);

                    }

                    // Navigation and reselecting the existing-plots view follow the load, after
                    // that view was closed earlier in this pass.
                    _navigationService.NavigateTo(ViewData.ViewNames.VwOpenFiles);
                    existingPlotsVM.ViewSelectedCommand.Execute(existingPlotsVM);
                }
            });
        }
    }
}
