using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.ObviRa.Utilities;

namespace BrireTo.SDK.ObviRa.Base
{
    /// <summary>
    /// The meter's commands. Each is a call of a meter SDK function over <see cref="MeterModelBase.Connection"/>
    /// ("sdk/&lt;function&gt;?&lt;arguments&gt;"); the blocking forms wait for their async twins.
    /// </summary>
    public abstract partial class MeterModelBase
    {
        /// <summary>
        /// SDK function that returns the meter's status when no other is set.
        /// </summary>
        public const string DEFAULT_STATUS_FUNC = "GetStatus";

        /// <summary>
        /// Time between two status requests when no other is given.
        /// </summary>
        public const int DEFAULT_STATUS_INTERVAL_MS = 1000;

        #region sending

        public Task<JsonResponse> SendCommandAsync(string command) =>
            SendCommandAsync(command, null, null, CancellationToken.None);

        public Task<JsonResponse> SendCommandAsync(string command, CancellationToken token) =>
            SendCommandAsync(command, null, null, token);

        public Task<JsonResponse> SendCommandAsync(string command, string key) =>
            SendCommandAsync(command, key, null, CancellationToken.None);

        public Task<JsonResponse> SendCommandAsync(string command, string key, CancellationToken token) =>
            SendCommandAsync(command, key, null, token);

        public Task<JsonResponse> SendCommandAsync(string command, string key, byte[] body) =>
            SendCommandAsync(command, key, body, CancellationToken.None);

        /// <summary>
        /// Sends <paramref name="command"/> (the request path); a body is posted, else the command is
        /// a GET. With a <paramref name="key"/> the reply's JSON is narrowed to that property, and a
        /// reply without it fails with <see cref="LDError.HttpLdKeyNotFound"/>.
        /// </summary>
        public virtual async Task<JsonResponse> SendCommandAsync(string command, string key, byte[] body, CancellationToken token)
        {
            if (string.IsNullOrWhiteSpace(command))
                throw new ArgumentException("A command is needed.", nameof(command));

            token.ThrowIfCancellationRequested();
            var conn = Connection ?? throw new InvalidOperationException($"The meter has no connection to send \"{command}\" over.");

            IRawResponse reply;
            if (body == null)
            {
                reply = await conn.GetExAsync(command, CommConstants.DEFAULT_TIMEOUT_MS, CommConstants.DEFAULT_RETRIES).ConfigureAwait(false);
            }
            else
            {
                using (var content = new ByteArrayContent(body))
                {
                    reply = await conn.PostExAsync(content, command).ConfigureAwait(false);
                }
            }

            token.ThrowIfCancellationRequested();

            var response = reply.ToJsonResponse()
                           ?? new JsonResponse { Success = false, Error = LDError.HttpLdNoResponse, ErrorMsg = $"No reply to \"{command}\"." };

            if (!string.IsNullOrEmpty(key) && response.Success)
            {
                var value = (response.Json as JObject)?[key];
                response.Json = value;
                if (value == null)
                {
                    response.Success = false;
                    response.Error = LDError.HttpLdKeyNotFound;
                    response.ErrorMsg = $"The reply to \"{command}\" has no \"{key}\".";
                }
            }

            return response;
        }

        public JsonResponse CallSdk(string function) => Wait(() => CallSdkAsync(function));

        public Task<JsonResponse> CallSdkAsync(string function) =>
            CallSdkAsync(function, null, CancellationToken.None);

        public Task<JsonResponse> CallSdkAsync(string function, Dictionary<string, object> args) =>
            CallSdkAsync(function, args, CancellationToken.None);

        public virtual Task<JsonResponse> CallSdkAsync(string function, Dictionary<string, object> args, CancellationToken token)
        {
            if (string.IsNullOrWhiteSpace(function))
                throw new ArgumentException("A function name is needed.", nameof(function));

            return SendCommandAsync(SdkQuery(function, args), null, null, token);
        }

        /// <summary>
        /// The request path of an SDK function call with its arguments.
        /// </summary>
        protected static string SdkQuery(string function, IDictionary<string, object> args = null) =>
            new Command(CommConstants.SDK_CALL + "/" + function, args).Query;

        /// <summary>
        /// Runs the async form of a command on the thread pool and waits for it, so a caller on a
        /// thread with a synchronization context does not deadlock.
        /// </summary>
        protected static T Wait<T>(Func<Task<T>> command) =>
            Task.Run(command).GetAwaiter().GetResult();

        private static Dictionary<string, object> Args(params (string Name, object Value)[] args) =>
            args.ToDictionary(a => a.Name, a => a.Value);

        #endregion

        #region run control

        public JsonResponse Run() => Wait(RunAsync);
        public Task<JsonResponse> RunAsync() => CallSdkAsync("Run");

        public JsonResponse Pause() => Wait(PauseAsync);
        public Task<JsonResponse> PauseAsync() => CallSdkAsync("Pause");

        public JsonResponse Stop() => Wait(StopAsync);
        public Task<JsonResponse> StopAsync() => CallSdkAsync("Stop");

        public JsonResponse Store() => Wait(() => StoreAsync());
        public Task<JsonResponse> StoreAsync() => CallSdkAsync("Store");

        public JsonResponse Store(string fileName) => Wait(() => StoreAsync(fileName));
        public Task<JsonResponse> StoreAsync(string fileName) =>
            CallSdkAsync("Store", Args(("file", fileName)));

        public JsonResponse Reset() => Wait(ResetAsync);
        public Task<JsonResponse> ResetAsync() => CallSdkAsync("Reset");

        public JsonResponse Restore() => Wait(RestoreAsync);
        public Task<JsonResponse> RestoreAsync() => CallSdkAsync("Restore");

        public JsonResponse Format() => Wait(FormatAsync);
        public Task<JsonResponse> FormatAsync() => CallSdkAsync("Format");

        public JsonResponse FormatRestore() => Wait(FormatRestoreAsync);
        public Task<JsonResponse> FormatRestoreAsync() => CallSdkAsync("FormatRestore");

        public JsonResponse Reboot() => Wait(RebootAsync);
        public Task<JsonResponse> RebootAsync() => CallSdkAsync("Reboot");

        public Task<JsonResponse> DisconnectAsync() => CallSdkAsync("Disconnect");

        public Task<JsonResponse> DisconnectAllAsync() => CallSdkAsync("DisconnectAll");

        /// <summary>
        /// Asks the meter to change its run state with the given option from the state the caller
        /// sees; the reply (the meter's new status) is applied to the model and returned.
        /// </summary>
        public virtual async Task<JObject> ChangeMeterState(int option, RunState curState)
        {
            var response = await CallSdkAsync("ChangeMeterState", Args(("option", option), ("state", curState.ToString())));
            var json = response.Json as JObject;
            if (response.Success && json != null)
                await ParseJson(json);
            return json;
        }

        #endregion

        #region flags and state

        /// <summary>
        /// Bits of the meter's run flags.
        /// </summary>
        public const uint RUN_FLAG_RUNNING = 0x1;
        public const uint RUN_FLAG_WAITING = 0x2;
        public const uint RUN_FLAG_POWER_UP = 0x4;
        public const uint RUN_FLAG_SLEEP = 0x8;

        /// <summary>
        /// The run state the flags tell: power-up and sleep first, then running, then waiting; no
        /// flag is a stopped meter.
        /// </summary>
        public virtual Task<RunState> GetMeterRunState(uint flags)
        {
            RunState state;
            if ((flags & RUN_FLAG_POWER_UP) != 0)
                state = RunState.PowerUp;
            else if ((flags & RUN_FLAG_SLEEP) != 0)
                state = RunState.Sleep;
            else if ((flags & RUN_FLAG_RUNNING) != 0)
                state = RunState.Running;
            else if ((flags & RUN_FLAG_WAITING) != 0)
                state = RunState.Waiting;
            else
                state = RunState.Stop;
            return Task.FromResult(state);
        }

        public virtual async Task<RunState> OnMeterRunFlagsChange(uint flags)
        {
            MeterRunFlags = flags;
            var state = await GetMeterRunState(flags);
            await OnMeterRunStateChange(state);
            return state;
        }

        public virtual Task OnMeterRunStateChange(RunState runState)
        {
            MeterRunState = runState;
            return Task.CompletedTask;
        }

        public virtual Task OnOptionFlagsChanged(uint flags)
        {
            OptionFlags = flags;
            return Task.CompletedTask;
        }

        public JsonResponse ClearErrorFlags(uint mask) => Wait(() => ClearErrorFlagsAsync(mask));

        /// <summary>
        /// Clears the masked error flags on the meter and, when it accepts, in the model.
        /// </summary>
        public async Task<JsonResponse> ClearErrorFlagsAsync(uint mask)
        {
            var response = await CallSdkAsync("ClearErrorFlags", Args(("mask", mask)));
            if (response.Success)
                MeterErrorFlags &= ~mask;
            return response;
        }

        #endregion

        #region status

        public Task<JsonResponse> RefreshStatus(StatusInfo type) =>
            RefreshStatus(StatusUpdateFunc, type, CancellationToken.None, CommAdapter);

        public Task<JsonResponse> RefreshStatus(StatusInfo type, CancellationToken token) =>
            RefreshStatus(StatusUpdateFunc, type, token, CommAdapter);

        public Task<JsonResponse> RefreshStatus(string func) =>
            RefreshStatus(func, default(StatusInfo), CancellationToken.None, CommAdapter);

        public Task<JsonResponse> RefreshStatus(string func, StatusInfo type) =>
            RefreshStatus(func, type, CancellationToken.None, CommAdapter);

        public Task<JsonResponse> RefreshStatus(string func, StatusInfo type, CancellationToken token) =>
            RefreshStatus(func, type, token, CommAdapter);

        /// <summary>
        /// Asks for the status with <paramref name="func"/> (<see cref="DEFAULT_STATUS_FUNC"/> when
        /// empty), through the adapter when it is a Spartan adapter, else over the connection. A
        /// JSON object in the reply becomes <see cref="StatusJson"/> and is applied to the model.
        /// </summary>
        public virtual async Task<JsonResponse> RefreshStatus(string func, StatusInfo type, CancellationToken token, ICommAdapter adapter)
        {
            var query = SdkQuery(string.IsNullOrWhiteSpace(func) ? DEFAULT_STATUS_FUNC : func, Args(("type", (int)type)));

            var response = adapter is SpartanCommAdapter spartan
                ? await spartan.GetResponse(query)
                : await SendCommandAsync(query, null, null, token);

            token.ThrowIfCancellationRequested();

            if (response.Success && response.Json is JObject status)
            {
                StatusJson = status;
                await ParseJson(status);
            }
            return response;
        }

        public IObservable<JsonResponse> StartStatusUpdateRx() =>
            StartStatusUpdateRx(StatusUpdateFunc, DEFAULT_STATUS_INTERVAL_MS, CommAdapter, Scheduler.Default);

        public IObservable<JsonResponse> StartStatusUpdateRx(int interval) =>
            StartStatusUpdateRx(StatusUpdateFunc, interval, CommAdapter, Scheduler.Default);

        public IObservable<JsonResponse> StartStatusUpdateRx(int interval, IScheduler scheduler) =>
            StartStatusUpdateRx(StatusUpdateFunc, interval, CommAdapter, scheduler);

        public IObservable<JsonResponse> StartStatusUpdateRx(string updateFunc) =>
            StartStatusUpdateRx(updateFunc, DEFAULT_STATUS_INTERVAL_MS, CommAdapter, Scheduler.Default);

        public IObservable<JsonResponse> StartStatusUpdateRx(string updateFunc, int interval) =>
            StartStatusUpdateRx(updateFunc, interval, CommAdapter, Scheduler.Default);

        public IObservable<JsonResponse> StartStatusUpdateRx(string updateFunc, int interval, IScheduler scheduler) =>
            StartStatusUpdateRx(updateFunc, interval, CommAdapter, scheduler);

        public IObservable<JsonResponse> StartStatusUpdateRx(string updateFunc, int interval, ICommAdapter adapter) =>
            StartStatusUpdateRx(updateFunc, interval, adapter, Scheduler.Default);

        /// <summary>
        /// Refreshes the status every <paramref name="interval"/> ms while subscribed, one request at
        /// a time, skipping the turns while <see cref="SuspendStatus"/> is set. A failed request
        /// gives a response with Success false and the error's message, and the updates go on.
        /// </summary>
        public virtual IObservable<JsonResponse> StartStatusUpdateRx(string updateFunc, int interval, ICommAdapter adapter, IScheduler scheduler)
        {
            if (!string.IsNullOrWhiteSpace(updateFunc))
                StatusUpdateFunc = updateFunc;

            var period = TimeSpan.FromMilliseconds(interval > 0 ? interval : DEFAULT_STATUS_INTERVAL_MS);
            return Observable.Timer(TimeSpan.Zero, period, scheduler ?? Scheduler.Default)
                .Where(_ => !SuspendStatus)
                .Select(_ => Observable.FromAsync(ct => RefreshStatus(StatusUpdateFunc, default(StatusInfo), ct, adapter))
                    .Catch<JsonResponse, Exception>(ex => Observable.Return(new JsonResponse { Success = false, ErrorMsg = ex.Message })))
                .Concat();
        }

        public IObservable<RawResponse> StartUnbundleUpdateRx(string updateFunc) =>
            StartUnbundleUpdateRx(updateFunc, TimeSpan.FromMilliseconds(DEFAULT_STATUS_INTERVAL_MS), Scheduler.Default);

        public IObservable<RawResponse> StartUnbundleUpdateRx(string updateFunc, int interval) =>
            StartUnbundleUpdateRx(updateFunc, TimeSpan.FromMilliseconds(interval), Scheduler.Default);

        public IObservable<RawResponse> StartUnbundleUpdateRx(string updateFunc, IScheduler scheduler) =>
            StartUnbundleUpdateRx(updateFunc, TimeSpan.FromMilliseconds(DEFAULT_STATUS_INTERVAL_MS), scheduler);

        public IObservable<RawResponse> StartUnbundleUpdateRx(string updateFunc, int interval, IScheduler scheduler) =>
            StartUnbundleUpdateRx(updateFunc, TimeSpan.FromMilliseconds(interval), scheduler);

        /// <summary>
        /// Calls <paramref name="updateFunc"/> every period while subscribed, one request at a time,
        /// and gives its replies as they came (unparsed), skipping the turns while
        /// <see cref="SuspendStatus"/> is set.
        /// </summary>
        public virtual IObservable<RawResponse> StartUnbundleUpdateRx(string updateFunc, TimeSpan period, IScheduler scheduler)
        {
            if (string.IsNullOrWhiteSpace(updateFunc))
                throw new ArgumentException("An update function is needed.", nameof(updateFunc));

            var query = SdkQuery(updateFunc);
            if (period <= TimeSpan.Zero)
                period = TimeSpan.FromMilliseconds(DEFAULT_STATUS_INTERVAL_MS);

            return Observable.Timer(TimeSpan.Zero, period, scheduler ?? Scheduler.Default)
                .Where(_ => !SuspendStatus)
                .Select(_ => Observable.FromAsync(() => GetRawAsync(query))
                    .Catch<RawResponse, Exception>(ex => Observable.Return(new RawResponse { Success = false, ErrorMsg = ex.Message })))
                .Concat();
        }

        /// <summary>
        /// Sends a GET and gives the reply's bytes as they came.
        /// </summary>
        protected async Task<RawResponse> GetRawAsync(string query, bool deviceFile = false)
        {
            var conn = Connection ?? throw new InvalidOperationException($"The meter has no connection to send \"{query}\" over.");
            var reply = await conn.GetExAsync(query, CommConstants.DEFAULT_TIMEOUT_MS, CommConstants.DEFAULT_RETRIES, deviceFile, returnRawResults: true).ConfigureAwait(false);
            if (reply == null)
                return new RawResponse { Success = false, Error = LDError.HttpLdNoResponse, ErrorMsg = $"No reply to \"{query}\"." };

            return reply as RawResponse ?? new RawResponse
            {
                Data = reply.Data,
                Success = reply.Success,
                Error = reply.Error,
                ErrorMsg = reply.ErrorMsg,
                ResponseContent = reply.ResponseContent
            };
        }

        #endregion

        #region properties from JSON

        public virtual async Task ParseJson(JObject json)
        {
            if (json == null)
                return;

            foreach (var pair in json)
                await ExtractJsonProperty(pair);
        }

        /// <summary>
        /// Applies one property of a meter reply to the model; names the model does not know are
        /// left alone.
        /// </summary>
        public virtual async Task ExtractJsonProperty(KeyValuePair<string, JToken> pair)
        {
            var value = pair.Value;
            if (value == null || value.Type == JTokenType.Null)
                return;

            switch (pair.Key.ToLowerInvariant())
            {
                case "serial_number":
                case "meter_serial_number":
                    SerialNumber = value.ToString();
                    break;
                case "model":
                case "model_name":
                    ModelName = value.ToString();
                    break;
                case "fw_version":
                case "firmware_version":
                    FirmwareVersion = value.ToString();
                    (_firmwareSet ?? (_firmwareSet = new TaskCompletionSource<string>())).TrySetResult(FirmwareVersion);
                    break;
                case "hld_version":
                    HldVersion = value.ToString();
                    break;
                case "rssi":
                    RSSI = value.Value<float>();
                    break;
                case "battery":
                case "battery_percent":
                    BatteryPercent = value.Value<float>();
                    break;
                case "run_flags":
                    await OnMeterRunFlagsChange(value.Value<uint>());
                    break;
                case "error_flags":
                    MeterErrorFlags = value.Value<uint>();
                    break;
                case "lxt_flags":
                    MeterLxTFlags = value.Value<uint>();
                    break;
                case "status_flags":
                    MeterStatusFlags = value.Value<uint>();
                    break;
                case "option_flags":
                    await OnOptionFlagsChanged(value.Value<uint>());
                    break;
                case "preamp":
                    Preamp = value.ToString();
                    break;
                case "file_count":
                    FileCount = value.Value<int>();
                    break;
                case "streaming_audio":
                    MeterIsStreamingAudio = value.Value<bool>();
                    break;
            }
        }

        #endregion

        #region files

        /// <summary>
        /// The meter's list of data files; <see cref="FileCount"/> follows it.
        /// </summary>
        public virtual async Task<JArray> GetDataFileList()
        {
            var response = await CallSdkAsync("GetDataFileList");
            if (!response.Success)
                return null;

            var files = response.Json as JArray ?? (response.Json as JObject)?["files"] as JArray ?? new JArray();
            FileCount = files.Count;
            return files;
        }

        /// <summary>
        /// Deletes one file; the result names the file and tells whether the meter deleted it.
        /// </summary>
        public virtual async Task<JObject> DeleteFile(string filename, string type, int storage)
        {
            var response = await CallSdkAsync("DeleteFile", Args(("file", filename), ("type", type), ("storage", storage)));
            return new JObject
            {
                ["file"] = filename,
                ["success"] = response.Success,
                ["error"] = response.Success ? null : response.ErrorMsg ?? response.Error.ToString()
            };
        }

        /// <summary>
        /// Deletes the files one after the other; the result counts the deleted files and names the
        /// ones the meter did not delete.
        /// </summary>
        public virtual async Task<JObject> DeleteFiles(List<FileNode> toDelete)
        {
            var failed = new JArray();
            var deleted = 0;
            foreach (var node in toDelete ?? new List<FileNode>())
            {
                var result = await DeleteFile(node.FileName, node.Type, 0);
                if (result.Value<bool>("success"))
                    deleted++;
                else
                    failed.Add(node.FileName);
            }

            if (deleted > 0)
                FileCount = Math.Max(0, FileCount - deleted);

            return new JObject { ["deleted"] = deleted, ["failed"] = failed };
        }

        public virtual async Task<JsonResponse> DeleteAllFiles()
        {
            var response = await CallSdkAsync("DeleteAllFiles");
            if (response.Success)
                FileCount = 0;
            return response;
        }

        public virtual async Task<JObject> GetTHGraphData(string filename, int offset, int metric)
        {
            var response = await CallSdkAsync("GetTHGraphData", Args(("file", filename), ("offset", offset), ("metric", metric)));
            return response.Success ? response.Json as JObject : null;
        }

        /// <summary>
        /// Copies a file of the meter to <paramref name="dest"/> block by block
        /// (<see cref="MAX_BLOCK_SIZE"/> bytes), until a short block ends it or a cancel is asked
        /// for through <see cref="CancelUpdate"/>. The result tells the file, the bytes copied and
        /// whether the copy is whole.
        /// </summary>
        public virtual async Task<JObject> StartFileDownload(string filename, string type, int storage, Stream dest, DownloadCause cause)
        {
            if (string.IsNullOrWhiteSpace(filename))
                throw new ArgumentException("A file name is needed.", nameof(filename));
            if (dest == null)
                throw new ArgumentNullException(nameof(dest));

            _cancelDownloadInProgress = false;
            long offset = 0;
            var complete = false;
            string error = null;
            while (!CancelUpdate)
            {
                var query = new Command(CommConstants.GET_FILE + "/" + Uri.EscapeDataString(filename),
                    Args(("offset", offset), ("size", MAX_BLOCK_SIZE), ("type", type), ("storage", storage))).Query;
                var block = await GetRawAsync(query, deviceFile: true);
                if (!block.Success)
                {
                    error = block.ErrorMsg ?? block.Error.ToString();
                    break;
                }

                var data = block.Data ?? Array.Empty<byte>();
                await dest.WriteAsync(data, 0, data.Length);
                offset += data.Length;
                if (data.Length < MAX_BLOCK_SIZE)
                {
                    complete = true;
                    break;
                }
            }

            if (!complete && error == null)
                _cancelDownloadInProgress = true;

            return new JObject
            {
                ["file"] = filename,
                ["bytes"] = offset,
                ["complete"] = complete,
                ["cause"] = cause.ToString(),
                ["error"] = error
            };
        }

        /// <summary>
        /// Copies <paramref name="fileSize"/> bytes of the file at <paramref name="fileIndex"/> to the
        /// stream, telling each step to <paramref name="updateProgressBar"/>; a false answer from it
        /// cancels the copy.
        /// </summary>
        public virtual async Task StreamDownload(int fileIndex, uint fileSize, Stream outStream, DownloadStatusUpdate updateProgressBar)
        {
            if (outStream == null)
                throw new ArgumentNullException(nameof(outStream));

            var done = 0;
            if (updateProgressBar?.Invoke(DownloadState.Starting, done, LDError.Success) == false)
                return;

            while (done < fileSize)
            {
                var size = (int)Math.Min((uint)MAX_BLOCK_SIZE, fileSize - (uint)done);
                var query = new Command(CommConstants.GET_FILE, Args(("index", fileIndex), ("offset", done), ("size", size))).Query;
                var block = await GetRawAsync(query, deviceFile: true);
                if (!block.Success || block.Data == null || block.Data.Length == 0)
                {
                    updateProgressBar?.Invoke(DownloadState.Fail, done, block.Success ? LDError.HttpLdIncompleteResponse : block.Error);
                    return;
                }

                await outStream.WriteAsync(block.Data, 0, block.Data.Length);
                done += block.Data.Length;
                if (updateProgressBar?.Invoke(DownloadState.Downloading, done, LDError.Success) == false)
                {
                    updateProgressBar(DownloadState.Cancelled, done, LDError.IoErrorCancelByUser);
                    return;
                }
            }

            updateProgressBar?.Invoke(DownloadState.Done, done, LDError.Success);
        }

        public virtual Task EndDownload(int downloadSessionId) =>
            CallSdkAsync("EndDownload", Args(("session", downloadSessionId)));

        /// <summary>
        /// Sends the command (with the text posted when there is some) and gives the reply's bytes
        /// as base-64 text; null when the meter refused it.
        /// </summary>
        public string GetBase64String(string command, string postData)
        {
            var body = postData == null ? null : System.Text.Encoding.UTF8.GetBytes(postData);
            var response = Wait(() => SendCommandAsync(command, null, body, CancellationToken.None));
            return response.Success ? Convert.ToBase64String(response.Data ?? Array.Empty<byte>()) : null;
        }

        #endregion

        #region upload and update

        public JsonResponse StartUpload(string filename, string utype, long totalSize, int flags, uint crc) =>
            Wait(() => StartUploadAsync(filename, utype, totalSize, flags, crc));

        public Task<JsonResponse> StartUploadAsync(string filename, string utype, long totalSize, int flags, uint crc) =>
            CallSdkAsync("StartUpload", Args(("file", filename), ("type", utype), ("size", totalSize), ("flags", flags), ("crc", crc)));

        public JsonResponse UploadBinaryData(byte[] data, int length, int sequence, string resend) =>
            Wait(() => UploadBinaryDataAsync(data, length, sequence, resend, CancellationToken.None));

        /// <summary>
        /// Posts the first <paramref name="length"/> bytes of <paramref name="data"/> as block
        /// <paramref name="sequence"/> of the upload.
        /// </summary>
        public Task<JsonResponse> UploadBinaryDataAsync(byte[] data, int length, int sequence, string resend, CancellationToken token)
        {
            if (data == null)
                throw new ArgumentNullException(nameof(data));
            if (length < 0 || length > data.Length)
                throw new ArgumentOutOfRangeException(nameof(length));

            var block = new byte[length];
            Array.Copy(data, block, length);
            var query = SdkQuery("UploadBinaryData", Args(("length", length), ("sequence", sequence), ("resend", resend)));
            return SendCommandAsync(query, null, block, token);
        }

        public JsonResponse EndUpload(string cause) => Wait(() => EndUploadAsync(cause));
        public Task<JsonResponse> EndUploadAsync(string cause) => CallSdkAsync("EndUpload", Args(("cause", cause)));

        public JsonResponse GetUploadStatus(string utype) => Wait(() => GetUploadStatusAsync(utype));
        public Task<JsonResponse> GetUploadStatusAsync(string utype) => CallSdkAsync("GetUploadStatus", Args(("type", utype)));

        public JsonResponse StartUpdate(string utype) => Wait(() => StartUpdateAsync(utype));
        public Task<JsonResponse> StartUpdateAsync(string utype) => CallSdkAsync("StartUpdate", Args(("type", utype)));

        public JsonResponse GetUpdateStatus(string utype) => Wait(() => GetUpdateStatusAsync(utype));
        public Task<JsonResponse> GetUpdateStatusAsync(string utype) => CallSdkAsync("GetUpdateStatus", Args(("type", utype)));

        public JsonResponse FinishUpdate() => Wait(FinishUpdateAsync);
        public Task<JsonResponse> FinishUpdateAsync() => CallSdkAsync("FinishUpdate");

        /// <summary>
        /// The meter's update status flags as text; null when the meter refused.
        /// </summary>
        public async Task<string> CheckUpdateStatusFlagsAsync()
        {
            var response = await CallSdkAsync("CheckUpdateStatusFlags");
            if (!response.Success || response.Json == null)
                return null;

            return response.Json.Type == JTokenType.String
                ? response.Json.Value<string>()
                : response.Json.ToString(Formatting.None);
        }

        #endregion

        #region calibration

        public Task<(LDError error, CalHistory2_t history)> ReadCalHistories() =>
            ReadStructAsync<CalHistory2_t>("ReadCalHistories");

        public Task<(LDError error, CalCheckHistory_t history)> ReadCalCheckHistories() =>
            ReadStructAsync<CalCheckHistory_t>("ReadCalCheckHistories");

        /// <summary>
        /// Calls the function and reads its reply's bytes as the structure; a reply shorter than the
        /// structure is <see cref="LDError.HttpLdIncompleteResponse"/>.
        /// </summary>
        private async Task<(LDError error, T value)> ReadStructAsync<T>(string function) where T : struct
        {
            var reply = await GetRawAsync(SdkQuery(function));
            if (!reply.Success)
                return (reply.Error != LDError.Success ? reply.Error : LDError.HttpLdNoResponse, default(T));

            var size = Marshal.SizeOf<T>();
            if (reply.Data == null || reply.Data.Length < size)
                return (LDError.HttpLdIncompleteResponse, default(T));

            var handle = GCHandle.Alloc(reply.Data, GCHandleType.Pinned);
            try
            {
                return (LDError.Success, Marshal.PtrToStructure<T>(handle.AddrOfPinnedObject()));
            }
            finally
            {
                handle.Free();
            }
        }

        #endregion

        /// <summary>
        /// Whether the setup manager lists this meter: one that is connected and whose type is known.
        /// </summary>
        public virtual bool ShouldShowInSetupManager() =>
            Connection != null && MeterType != MeterType.Unknown;
    }
}
