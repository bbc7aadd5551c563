using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Hashing;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.VelnoVia.Firmware;

namespace BrireTo.SDK.ObviRa.Models
{
    /// <summary>
    /// The 831A sound level meter: its run, logging, limit, battery and power states, the setting
    /// the user asked for, and the commands the 831 family adds.
    /// </summary>
    public class M831AMeterModel : SlmMeterModelBase
    {
        /// <summary>
        /// Upload type of the resource files (sounds, pictures, texts) the meter shows.
        /// </summary>
        public const string ResourceUploadType = "resource";

        private RunState _runs = RunState.Off;
        private bool _logging;
        private bool _limited;
        private bool _battery;
        private bool _power = true;
        private UseCase _settings;
        private string[] _meterFileList;

        public M831AMeterModel()
        {
            Is831 = true;
            Is831A = true;
            IsSlm = true;
        }

        #region states

        /// <summary>
        /// The meter's run state as the 831 reports it (Off, Waiting or Running).
        /// </summary>
        public RunState Runs
        {
            get => _runs;
            set => RaiseAndSetIfChanged(ref _runs, value);
        }

        public bool Logging
        {
            get => _logging;
            set => RaiseAndSetIfChanged(ref _logging, value);
        }

        /// <summary>
        /// True while a measurement limit is exceeded.
        /// </summary>
        public bool Limited
        {
            get => _limited;
            set => RaiseAndSetIfChanged(ref _limited, value);
        }

        /// <summary>
        /// True while the meter's power is good (runs on a charged battery or external power).
        /// </summary>
        public bool Battery
        {
            get => _battery;
            set => RaiseAndSetIfChanged(ref _battery, value);
        }

        /// <summary>
        /// Whether the meter should be on.
        /// </summary>
        public bool Power
        {
            get => _power;
            set => RaiseAndSetIfChanged(ref _power, value);
        }

        /// <summary>
        /// The last thing the user asked the meter to do.
        /// </summary>
        public UseCase Settings
        {
            get => _settings;
            set => RaiseAndSetIfChanged(ref _settings, value);
        }

        /// <summary>
        /// Local paths of the resource files waiting to be uploaded.
        /// </summary>
        public string[] MeterFileList
        {
            get => _meterFileList;
            set => RaiseAndSetIfChanged(ref _meterFileList, value);
        }

        #endregion

        #region properties

        public override Task GetAllProperties() => ReadAllPropertiesAsync();

        public override Task<JObject> GetProperties(PropSetType propSet) => ReadPropertiesAsync(propSet);

        public override Task ToggleMeterRunState(int option) => ChangeMeterState(option, MeterRunState);

        #endregion

        #region commands

        /// <summary>
        /// Tells the meter its combined state: the run state with the logging, limit and power bits.
        /// </summary>
        public Task<JsonResponse> UpdateMeterState(int mask) =>
            CallSdkAsync("UpdateMeterState", new Dictionary<string, object> { ["mask"] = mask });

        /// <summary>
        /// Turns the meter on or off.
        /// </summary>
        public Task<JsonResponse> SetPower(bool on) =>
            CallSdkAsync("SetPower", new Dictionary<string, object> { ["on"] = on });

        /// <summary>
        /// Cancels the task the meter put off under <paramref name="key"/>.
        /// </summary>
        public Task<JsonResponse> CancelDeferredTask(string key) =>
            CallSdkAsync("CancelDeferredTask", new Dictionary<string, object> { ["key"] = key });

        /// <summary>
        /// Deletes all the meter's files of the type at once.
        /// </summary>
        public async Task<JsonResponse> TurboDelete(FileType type)
        {
            var response = await CallSdkAsync("TurboDelete", new Dictionary<string, object> { ["type"] = type.ToString() });
            if (response.Success && type == FileType.Results)
                FileCount = 0;
            return response;
        }

        /// <summary>
        /// Sends the command as it is over the connection.
        /// </summary>
        public Task<JsonResponse> DoConnectionWriteAsync(Command command)
        {
            if (command == null)
                throw new ArgumentNullException(nameof(command));

            return SendCommandAsync(command.Query);
        }

        /// <summary>
        /// Takes the run state the meter reported.
        /// </summary>
        public Task UpdateRunState(RunState state)
        {
            Runs = state;
            return OnMeterRunStateChange(state);
        }

        /// <summary>
        /// Uploads the local files one after the other, each in blocks of
        /// <see cref="MeterModelBase.MAX_BLOCK_SIZE"/> bytes with its CRC-32; a file the meter refuses
        /// ends the upload with an exception.
        /// </summary>
        public async Task UploadResourceFiles(string[] files)
        {
            foreach (var path in files ?? Array.Empty<string>())
            {
                var data = await Task.Run(() => File.ReadAllBytes(path));
                var name = Path.GetFileName(path);
                var crc = Crc32.HashToUInt32(data);

                var start = await StartUploadAsync(name, ResourceUploadType, data.Length, 0, crc);
                if (!start.Success)
                    throw new IOException($"The meter refused the upload of {name}: {start.ErrorMsg ?? start.Error.ToString()}");

                var sequence = 0;
                for (var offset = 0; offset < data.Length; offset += MAX_BLOCK_SIZE)
                {
                    var length = Math.Min(MAX_BLOCK_SIZE, data.Length - offset);
                    var block = new byte[length];
                    Array.Copy(data, offset, block, 0, length);
                    var sent = await UploadBinaryDataAsync(block, length, sequence++, "0", CancellationToken.None);
                    if (!sent.Success)
                    {
                        await EndUploadAsync("failed");
                        throw new IOException($"The meter refused block {sequence - 1} of {name}: {sent.ErrorMsg ?? sent.Error.ToString()}");
                    }
                }

                await EndUploadAsync("done");
            }
        }

        #endregion
    }
}
