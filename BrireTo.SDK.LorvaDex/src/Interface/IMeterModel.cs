/*
 * Declares the members a meter view-model must provide: settable state properties, Reactive
 * observables that repeat status or raw-data requests, and command methods that return
 * JsonResponse, JObject, JArray or an (LDError, history) tuple. It adds these to ReactiveUI's
 * IActivatableViewModel, to IDisposable and to the other listed interfaces, so an implementer must
 * satisfy all of them together. Most commands come as a synchronous and an async pair over the
 * same arguments. Every property accessor and method carries MethodImplOptions.NoInlining; the two
 * events do not. The declarations alone impose no order of calls and no link between related
 * properties.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Reactive;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Utilities;
using System.Reactive.Subjects;
using Microsoft.CSharp;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Disposables;
using System.Security.Cryptography;
using Newtonsoft.Json;
using ReactiveUI;
using Newtonsoft.Json.Linq;
using System.Reactive.Concurrency;

namespace BrireTo.SDK.LorvaDex.Interface
{
    public partial interface IMeterModel : IActivatableViewModel, IMeterProperties, IAsyncInitialization, IAuthentication, IDisposable, IMeter, IAgencySupport {
        /// <summary>
        /// The current connection object, readable and replaceable. The interface does not tie it
        /// to SavedConnection or LastConnectionType, so an implementer that changes one must update
        /// the others itself.
        /// </summary>
        ILDConnection Connection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        /// <summary>
        /// A second ILDConnection slot, separate from Connection. Nothing here copies one into the
        /// other; any restore between them is the implementer's job.
        /// </summary>
        ILDConnection SavedConnection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        /// <summary>
        /// Kept apart from Connection, so this value can still be read after Connection has been
        /// replaced or set to null.
        /// </summary>
        ConnectionType LastConnectionType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        string ModelName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        /// <summary>
        /// Three independent RunState slots. The interface does not make MeterRunStateChange1 or
        /// MeterRunStateChange2 follow MeterRunState, so code that reads them must not assume they
        /// agree.
        /// </summary>
        RunState MeterRunState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        RunState MeterRunStateChange1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        RunState MeterRunStateChange2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        bool IsActiveMeter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        /// <summary>
        /// Get-only, while FileCount next to it is settable. The interface does not derive one from
        /// the other, so a FileCount of 0 with HasFiles true is not ruled out by the type.
        /// </summary>
        bool HasFiles
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }
        int FileCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        string FirmwareVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        /// <summary>
        /// Plain floats with no range enforced by the type. Callers formatting BatteryPercent
        /// should not assume it is clamped to 0–100.
        /// </summary>
        float RSSI
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        float BatteryPercent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        /// <summary>
        /// Four 32-bit flag words, each settable on its own. MeterErrorFlags has the same uint
        /// width as the mask that ClearErrorFlags accepts, so a mask can be built straight from
        /// bits read here.
        /// </summary>
        uint MeterRunFlags
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        uint MeterErrorFlags
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        uint MeterLxTFlags
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        uint MeterStatusFlags
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        /// <summary>
        /// OnOptionFlagsChanged takes the same uint width, so a new value of this property can be
        /// passed to it directly.
        /// </summary>
        uint OptionFlags
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        /// <summary>
        /// Each type flag below is a separate settable bool. Nothing in the interface makes them
        /// exclusive or consistent, so, for example, Is831A and IsLxT could both be true unless the
        /// implementer prevents it.
        /// </summary>
        bool Is831
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        bool Is831A
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        bool Is831C
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        bool IsLxT
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        bool IsLxTse
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        bool IsSlm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        bool IsHvm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        bool IsHvm100
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        bool IsHvm200
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        bool IsIntEt
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        bool IsSpartan
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        bool IsSpartanX21
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        /// <summary>
        /// Four independent data-state booleans. Nothing here keeps them mutually consistent when
        /// one of them is set.
        /// </summary>
        bool IsDataReset
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        bool IsDataStored
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        bool IsDataUnsaved
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        bool IsDataWaiting
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        /// <summary>
        /// Settable bool with no connection to the StartStatusUpdateRx streams enforced here.
        /// </summary>
        bool SuspendStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        /// <summary>
        /// The property hands out a JObject, a mutable reference type. A caller that edits the
        /// returned object edits whatever instance the implementer holds, not a copy.
        /// </summary>
        JObject StatusJson
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        JObject PanelInfoJson
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        /// <summary>
        /// Get-only DateTime; the interface does not fix its DateTimeKind, so compare it with other
        /// times only after checking Kind.
        /// </summary>
        DateTime PcTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }
        /// <summary>
        /// The parameterless StartStatusUpdateRx and RefreshStatus overloads take no function name,
        /// while others take one explicitly. This settable string sits beside them, but the
        /// interface does not say which value wins.
        /// </summary>
        string StatusUpdateFunc
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        /// <summary>
        /// Get-only; the interface gives no setter, so it can only be derived by the implementer.
        /// </summary>
        bool IsBleConnection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }
        bool IsViewOpen
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        bool InterfaceOpen
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        string Preamp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        /// <summary>
        /// Two separate settable streaming flags that the interface does not keep in step.
        /// </summary>
        bool MeterIsStreamingAudio
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        bool StreamingAudio
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        /// <summary>
        /// Lower-case name kept as declared; renaming it breaks every implementer and caller that
        /// binds to it.
        /// </summary>
        RefreshSettingsFlags flagRefreshSettings
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        bool ShowDebug
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        string ClassAndKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        /// <summary>
        /// Get-only observable; under the Rx contract each subscriber receives
        /// ConnectionChangedInfo values until it disposes the IDisposable returned by Subscribe.
        /// </summary>
        IObservable<ConnectionChangedInfo> ConnectionChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }
        /// <summary>
        /// Settable default adapter. Several StartStatusUpdateRx and RefreshStatus overloads take
        /// an ICommAdapter argument instead, so a call can target another adapter without changing
        /// this property.
        /// </summary>
        ICommAdapter CommAdapter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
	        set;
        }
        /// <summary>
        /// Exposed beside the FirmwareVersion string. A Task holds one result, so awaiting it
        /// repeatedly returns the same value and does not start a new read.
        /// </summary>
        Task<string> FirmwareVersionTask
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        #region Observables
        /// <summary>
        /// Eight overloads build up from no arguments to updateFunc, int interval, ICommAdapter and
        /// IScheduler. The interval's unit is not fixed by the type. The IScheduler lets the caller
        /// choose the Rx scheduler that drives the timing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        IObservable<JsonResponse> StartStatusUpdateRx();
        [MethodImpl(MethodImplOptions.NoInlining)]
        IObservable<JsonResponse> StartStatusUpdateRx(int interval);
        [MethodImpl(MethodImplOptions.NoInlining)]
        IObservable<JsonResponse> StartStatusUpdateRx(int interval, IScheduler scheduler);
        [MethodImpl(MethodImplOptions.NoInlining)]
        IObservable<JsonResponse> StartStatusUpdateRx(string updateFunc);
        [MethodImpl(MethodImplOptions.NoInlining)]
        IObservable<JsonResponse> StartStatusUpdateRx(string updateFunc, int interval);
        [MethodImpl(MethodImplOptions.NoInlining)]
        IObservable<JsonResponse> StartStatusUpdateRx(string updateFunc, int interval, IScheduler scheduler);
        [MethodImpl(MethodImplOptions.NoInlining)]
        IObservable<JsonResponse> StartStatusUpdateRx(string updateFunc, int interval, ICommAdapter adapter);
        [MethodImpl(MethodImplOptions.NoInlining)]
        IObservable<JsonResponse> StartStatusUpdateRx(string updateFunc, int interval, ICommAdapter adapter, IScheduler scheduler);
        /// <summary>
        /// Every overload requires updateFunc and emits RawResponse rather than JsonResponse.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        IObservable<RawResponse> StartUnbundleUpdateRx(string updateFunc);
        [MethodImpl(MethodImplOptions.NoInlining)]
        IObservable<RawResponse> StartUnbundleUpdateRx(string updateFunc, int interval);
        [MethodImpl(MethodImplOptions.NoInlining)]
        IObservable<RawResponse> StartUnbundleUpdateRx(string updateFunc, IScheduler scheduler);
        [MethodImpl(MethodImplOptions.NoInlining)]
        IObservable<RawResponse> StartUnbundleUpdateRx(string updateFunc, int interval, IScheduler scheduler);
        /// <summary>
        /// The only overload that takes a TimeSpan period, so it leaves no doubt about the time
        /// unit, unlike the int interval forms.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        IObservable<RawResponse> StartUnbundleUpdateRx(string updateFunc, TimeSpan period, IScheduler scheduler);
        #endregion

        #region Async Functions
        /// <summary>
        /// Six overloads. The fullest one takes a function name, a StatusInfo type, a
        /// CancellationToken and an adapter. The others omit parts of that list, and the
        /// implementer supplies those parts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> RefreshStatus(StatusInfo type);
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> RefreshStatus(StatusInfo type, CancellationToken token);
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> RefreshStatus(string func);
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> RefreshStatus(string func, StatusInfo type);
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> RefreshStatus(string func, StatusInfo type, CancellationToken token);
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> RefreshStatus(string func, StatusInfo type, CancellationToken token, ICommAdapter adapter);
        /// <summary>
        /// ExtractJsonProperty takes a KeyValuePair&lt;string, JToken&gt;, which is the element
        /// type yielded when enumerating a Newtonsoft JObject. Each property of the object passed
        /// to ParseJson can therefore be handed to it unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task ParseJson(JObject json);
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task ExtractJsonProperty(KeyValuePair<string, JToken> pair);
        /// <summary>
        /// Returns only a Task, unlike GetProperties, which hands back the JObject for one
        /// PropSetType. Callers of this one get no data directly from the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task GetAllProperties();
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JObject> GetProperties(PropSetType propSet);
        /// <summary>
        /// Both take a raw uint flag word and produce a RunState, so a MeterRunFlags value can be
        /// passed to them directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<RunState> GetMeterRunState(uint flags);
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<RunState> OnMeterRunFlagsChange(uint flags);
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task OnMeterRunStateChange(RunState runState);
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task OnOptionFlagsChanged(uint flags);
        /// <summary>
        /// ToggleMeterRunState takes only an option. ChangeMeterState also takes the current
        /// RunState explicitly and returns the resulting JObject.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task ToggleMeterRunState(int option);
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JObject> ChangeMeterState(int option, RunState curState);
        /// <summary>
        /// Each command from here to RebootAsync has a synchronous form that hands back the
        /// JsonResponse when it returns, and an Async form returning Task&lt;JsonResponse&gt;. Only
        /// StoreAsync has an extra overload, which takes a file name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        JsonResponse Run();
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> RunAsync();
        [MethodImpl(MethodImplOptions.NoInlining)]
        JsonResponse Pause();
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> PauseAsync();
        [MethodImpl(MethodImplOptions.NoInlining)]
        JsonResponse Stop();
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> StopAsync();
        [MethodImpl(MethodImplOptions.NoInlining)]
        JsonResponse Store();
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> StoreAsync();
        /// <summary>
        /// Overload of Store that takes a file name. The parameterless Store leaves the name to the
        /// implementer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        JsonResponse Store(string fileName);
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> StoreAsync(string fileName);
        [MethodImpl(MethodImplOptions.NoInlining)]
        JsonResponse Reset();
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> ResetAsync();
        [MethodImpl(MethodImplOptions.NoInlining)]
        JsonResponse Restore();
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> RestoreAsync();
        [MethodImpl(MethodImplOptions.NoInlining)]
        JsonResponse Format();
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> FormatAsync();
        [MethodImpl(MethodImplOptions.NoInlining)]
        JsonResponse FormatRestore();
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> FormatRestoreAsync();
        [MethodImpl(MethodImplOptions.NoInlining)]
        JsonResponse Reboot();
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> RebootAsync();
        /// <summary>
        /// Returns a JArray, unlike most neighbours, which return JObject or JsonResponse.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JArray> GetDataFileList();
        /// <summary>
        /// The upload methods pass a long totalSize, an int flags and a uint crc at start. Chunks
        /// then go through UploadBinaryData with an explicit length separate from data.Length, an
        /// int sequence and a resend string. Nothing in the signatures ties length to the array
        /// size.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        JsonResponse StartUpload(string filename, string utype, long totalSize, int flags, uint crc);
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> StartUploadAsync(string filename, string utype, long totalSize, int flags, uint crc);
        [MethodImpl(MethodImplOptions.NoInlining)]
        JsonResponse UploadBinaryData(byte[] data, int length, int sequence, string resend);
        /// <summary>
        /// The async chunk upload is the only upload method that accepts a CancellationToken.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> UploadBinaryDataAsync(byte[] data, int length, int sequence, string resend, CancellationToken token);
        [MethodImpl(MethodImplOptions.NoInlining)]
        JsonResponse EndUpload(string cause);
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> EndUploadAsync(string cause);
        [MethodImpl(MethodImplOptions.NoInlining)]
        JsonResponse GetUploadStatus(string utype);
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> GetUploadStatusAsync(string utype);
        /// <summary>
        /// Update methods come in sync and async pairs. StartUpdate and GetUpdateStatus take the
        /// same utype string as GetUploadStatus, while FinishUpdate takes none.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        JsonResponse StartUpdate(string utype);
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> StartUpdateAsync(string utype);
        [MethodImpl(MethodImplOptions.NoInlining)]
        JsonResponse GetUpdateStatus(string utype);
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> GetUpdateStatusAsync(string utype);
        [MethodImpl(MethodImplOptions.NoInlining)]
        JsonResponse FinishUpdate();
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> FinishUpdateAsync();
        /// <summary>
        /// Takes a uint mask of the same width as MeterErrorFlags.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        JsonResponse ClearErrorFlags(uint mask);
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> ClearErrorFlagsAsync(uint mask);
        /// <summary>
        /// Returns a string rather than a JsonResponse, so callers cannot read a response status
        /// from it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<string> CheckUpdateStatusFlagsAsync();
        /// <summary>
        /// Async only, with no synchronous counterpart.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> DisconnectAsync();
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> DisconnectAllAsync();
        /// <summary>
        /// The caller supplies the destination Stream, and the method also returns a JObject. The
        /// signature does not state who disposes dest.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JObject> StartFileDownload(string filename, string type, int storage, Stream dest, DownloadCause cause);
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JObject> DeleteFile(string filename, string type, int storage);
        /// <summary>
        /// Deletes a list of FileNode entries with one JObject result. DeleteAllFiles below takes
        /// no arguments and returns a JsonResponse instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JObject> DeleteFiles(List<FileNode> toDelete);
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> DeleteAllFiles();
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JObject> GetTHGraphData(string filename, int offset, int metric);
        /// <summary>
        /// The AudioStreamEnded event uses the same AudioStreamKillCause type as this method's
        /// argument, so handlers receive a value of the kind passed here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void KillAudioStream(AudioStreamKillCause cause);
        event EventHandler<AudioStreamKillCause> AudioStreamEnded;
        /// <summary>
        /// Both history reads return a tuple. Callers should check the LDError member before using
        /// the history value, because the type alone does not say what the history holds on
        /// failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<(LDError error, CalHistory2_t history)> ReadCalHistories();
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<(LDError error, CalCheckHistory_t history)> ReadCalCheckHistories();
        /// <summary>
        /// Synchronous; returns a string directly rather than a JsonResponse.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        string GetBase64String(string command, string postData);
        /// <summary>
        /// Takes an int session id, while StreamDownload below identifies the file by an int index
        /// and a uint size.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task EndDownload(int downloadSessionId);
        /// <summary>
        /// Declared without MethodImpl, unlike the methods. StreamDownload also takes its own
        /// DownloadStatusUpdate delegate, so progress can reach a caller either way.
        /// </summary>
        event EventHandler<ProgressEventArgs> UpdateProgress;
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task StreamDownload(int fileIndex, uint fileSize, Stream outStream, DownloadStatusUpdate updateProgressBar);
        /// <summary>
        /// Overloads grow from a function name alone to an args dictionary with object values and a
        /// CancellationToken. Only the one-argument form has a synchronous version.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        JsonResponse CallSdk(string function);
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> CallSdkAsync(string function);
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> CallSdkAsync(string function, Dictionary<string, object> args);
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> CallSdkAsync(string function, Dictionary<string, object> args, CancellationToken token);
        /// <summary>
        /// Six async overloads combine command, key, a byte[] body and a CancellationToken. None of
        /// them has a synchronous form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> SendCommandAsync(string command);
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> SendCommandAsync(string command, CancellationToken token);
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> SendCommandAsync(string command, string key);
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> SendCommandAsync(string command, string key, CancellationToken token);
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> SendCommandAsync(string command, string key, byte[] body);
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<JsonResponse> SendCommandAsync(string command, string key, byte[] body, CancellationToken token);
        #endregion

        /// <summary>
        /// Plain synchronous bool query.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool ShouldShowInSetupManager();
    }

}
