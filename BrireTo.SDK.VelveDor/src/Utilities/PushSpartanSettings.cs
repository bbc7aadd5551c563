/*
 * Reads a saved settings file and writes its values into each compatible Spartan3 meter in a list,
 * one variable command per property, meter by meter. The file's Summary.Settings supplies the
 * instrument, voice, wideband and timeband groups. The cal, accel, force and 3D accel groups come
 * from the meter's own current settings, so those are written back as the meter holds them.
 * Progress goes out through SendMessage on a seven-step scale per meter, and a final message lists
 * the serials that took data. CancelPush may be set while the awaited push runs; it is checked
 * before each meter and before each group.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Linq;
using System.Reactive.Concurrency;
using System.Diagnostics;
using System.Globalization;
using Newtonsoft.Json;
using ReactiveUI;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.VelveDor.Interface;
using BrireTo.SDK.VelveDor.ViewModels.FileManagement;

namespace BrireTo.SDK.VelveDor.Utilities 
{
    /// <summary>
    /// Pushes settings from a saved JSON file into each compatible Spartan meter in a list and
    /// reports each step through SendMessage.
    /// </summary>
    public partial class PushSpartanSettings 
    {
        public delegate void UpdateHandler(PushSpartanSettings push, SettingsPushArgs e);
        public delegate void UpdateHandlerBar(PushSpartanSettings push, ProgressPushArgs e);
        public event UpdateHandler SendMessage
        {
            add { SendMessageReceivers += value; }
            remove { SendMessageReceivers -= value; }
        }
        public event UpdateHandlerBar SendProgress
        {
            add { SendProgressReceivers += value; }
            remove { SendProgressReceivers -= value; }
        }
        private bool _cancelPush;
        private UpdateHandler SendMessageReceivers;
        private UpdateHandlerBar SendProgressReceivers;
        private ProgressPushArgs progArgs;
        
        /// <summary>
        /// Write-only and never reset by the push, so once set to true, later calls to
        /// PushSpartanSettingsIntoMeter also stop before their first meter until it is set back to
        /// false.
        /// </summary>
        public bool CancelPush
        {
            set { _cancelPush = value; }
        }
        
        /// <summary>
        /// isX21 picks which capability makes a meter compatible: SupportsF12 when true,
        /// SupportsF17 when false.
        /// </summary>
        public async Task PushSpartanSettingsIntoMeter<T>(JsonSettingsFileIO settingsFileInteractions, string filePathName, bool isX21, IList<T> list) where T : ISpartanMeterViewModel
        {   
            // Gathers the serial number of each meter that accepted data, one per line, for the
            // final message.
            string status = "";
            SettingsPushArgs pushArgs = null;
            string json = await settingsFileInteractions.ReadStringAsync(filePathName);
            JObject obj = JObject.Parse(json);
            // A file without Summary leaves summary null, so all four file groups below are null
            // and push nothing.
            JObject summary = (JObject)(obj["Summary"]);
            IEnumerator<T> enumerator = list.GetEnumerator();
            T current;
            bool isFound = false;
            bool dataPushed = false;
            
            // A cancel stops the meters not yet begun.
            while (!_cancelPush && enumerator.MoveNext())
            {
                current = enumerator.Current;
                
                // Only Spartan3 meters qualify; for example, with isX21 false a Spartan3 meter
                // without F17 support is passed over with no message.
                if (current.ConnectionManager.DetailedMeterType == MeterType.Spartan3 && ((isX21 && current.ConnectionManager.SupportsF12) || (current.ConnectionManager.SupportsF17 && !isX21))) 
                {
                    isFound = true;
                    dataPushed = false;
                    Current = current;
                    
                    string message = current.SerialNumber + " Getting Settings";
                    SendMessageReceivers(this, new SettingsPushArgs(message, 0, 7, false));
                    JObject localSettings = await current.GetSettingsObject();
                    // A group missing from the meter or the file is left out (null), not sent.
                    JObject spartanConfigObject = (JObject)(localSettings?["SpartanConfig"]);
                    JObject calSettings = (JObject)(spartanConfigObject?["Cal"]);
                    JObject settings = (JObject)summary?["Settings"];
                    JObject accelConfig = (JObject)(spartanConfigObject?["AccelConfig"]);
                    JObject forceConfig = (JObject)(spartanConfigObject?["ForceConfig"]);
                    JObject accelThreeDConfig = (JObject)(spartanConfigObject?["AccelThreeDConfig"]);
                    // This property is dropped before the push, so it is never sent as a variable.
                    accelThreeDConfig?.Property("ConfigurationChangeEnable")?.Remove();
                    JObject instrConfig = (JObject)(settings?["InstrConfig"]);
                    if (instrConfig != null)
                    {
                        // The file's InstrConfig takes the meter's own HardwareCap in place of its
                        // own, so the file's value is never pushed.
                        instrConfig["HardwareCap"] = ((JObject)spartanConfigObject?["InstrConfig"])?["HardwareCap"];
                    }
                    JObject voiceConfig = (JObject)(settings?["VoiceConfig"]);
                    JObject widebandConfig = (JObject)(settings?["WidebandConfig"]);
                    JObject timebandConfig = (JObject)(settings?["TimebandConfig"]);

                    // The array order is the push order; index 0 (Cal) is the only group whose
                    // rejected variables are not followed by a reset command.
                    JObject[] configGroups = { calSettings, accelConfig, forceConfig, accelThreeDConfig, instrConfig, voiceConfig, widebandConfig, timebandConfig };
                    SendMessageReceivers(this, new SettingsPushArgs(message, 1, 7, false));
                    current.SetSettingsObject(settings: localSettings); 
                    
                    // Each group adds one step from 2, held at 6 by Math.Min, so with eight groups
                    // the fifth through eighth all report 6 of 7.
                    int progress = 2;
                    // Cancel is checked only between groups; a group already started is sent in
                    // full.
                    for (int index = 0; index < configGroups.Length && !_cancelPush; index++) {   
                        JObject config = configGroups[index] ?? new JObject();

                        // ToArray takes a snapshot of the properties; each one is cast to JValue,
                        // so a group's properties must hold single values.
                        foreach (JProperty prop in config.Children().ToArray()) {
                            if (prop.Name.Equals("Latitude") || prop.Name.Equals("Longitude")) {
                                continue;
                            }
                            // Command format is timestamp, "V", name, "-", value, e.g.
                            // "20240101-120000VGain-3"; the value is escaped for the request.
                            string variableCommand = DateTime.Now.ToString("yyyyMMdd-HHmmss") + "V" + prop.Name + "-" + Uri.EscapeDataString(string.Format(CultureInfo.InvariantCulture, "{0}", ((JValue)prop.Value).Value));
                            Spartan3ProtocolSegment? reply = current.SetVariable(variableCommand);

                            // A null reply or a syntax error skips the property, and it does not
                            // count as data pushed.
                            if (reply == null || reply?.ResultCode == Spartan3ResultCodes.SYNTAX_ERROR) {
                                if (index != 0)
                                {
                                    current.SetVariable(Spartan3VariableRegisterCodes.RESET_VARIABLE_FILE.NameOf());
                                }
                                Debug.WriteLine("Bad variable \"" + prop.Name + " (" + ((JValue)prop.Value).Value + ")\" !");
                                continue;
                            
                            }

                            // The message puts the group path and serial on their own lines, with
                            // date values in parentheses and other values after a dash.
                            if (prop.Name == "UserCalDate" || prop.Name == "FactoryCalDate") { 
                                message = config.Path + "\n" + current.SerialNumber + "\n" + prop.Name + "(" + ((JValue)prop.Value).Value + ")";
                            } else {
                                message = config.Path + "\n" + current.SerialNumber + "\n" + prop.Name + "-" + ((JValue)prop.Value).Value;
                            }
                            
                            SendMessageReceivers(this, new SettingsPushArgs(message, Math.Min(progress, 6), 7, false));
                            // A single accepted variable marks the meter as pushed, even if others
                            // were rejected.
                            dataPushed = true;

                            // The reset command follows every accepted variable, as it follows a
                            // rejected one outside the Cal group.
                            current.SetVariable(Spartan3VariableRegisterCodes.RESET_VARIABLE_FILE.NameOf());

                        }
                        progress += 1;
                    }
                    // The settings kept for the push are dropped, so the next read asks the meter.
                    current.SetSettingsObject(settings: null);

                    // A meter with no accepted variable reports Failed with SkippedEvent set and
                    // is left out of status, even when the push was canceled.
                    if (dataPushed) {
                        if (!_cancelPush){
                            message = current.SerialNumber + " Settings Push Complete";
                            pushArgs = new SettingsPushArgs(message, 7, 7, true);
                            SendMessageReceivers(this, pushArgs);
                        } else {
                            message = current.SerialNumber + " Settings Push Canceled";
                            pushArgs = new SettingsPushArgs(message, 7, 7, false);
                            SendMessageReceivers(this, pushArgs);
                        }
                        // A meter canceled after some data was accepted is still listed.
                        status = status + current.SerialNumber + '\n';
                    } else {
                        message = current.SerialNumber + " Failed";
                        pushArgs = new SettingsPushArgs(message, 7, 7, false) {
                            SkippedEvent = true
                        };
                        SendMessageReceivers(this, pushArgs);
                    }
                }
            }

            Current = default;
            // isFound stays false when the list has no compatible meter or the push was canceled
            // before the first one.
            if (!isFound) {
                SendMessageReceivers(this, new SettingsPushArgs("Select a Compatible Spartan Type", isError: true));                   
            }

            // Resends the last meter's final args with the serial list as message; if meter A took
            // data and the last meter B failed, B's Failed args (SkippedEvent true) go out again
            // with message "A\n".
            if (pushArgs != null) {
                pushArgs.Message = status;
                SendMessageReceivers(this, pushArgs);
            }
        }
    }
}
