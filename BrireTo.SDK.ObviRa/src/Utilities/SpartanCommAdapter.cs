using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Reactive.Subjects;
using ReactiveUI;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Concurrency;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.MVVM;
using BrireTo.SDK.ObviRa.Interface;

namespace BrireTo.SDK.ObviRa.Utilities
{
    /// <summary>
    /// Adapter that sends commands to a meter through Model.NetComm and reads, filters and writes
    /// its settings. Most calls go through DoNuiCommand, which refuses to run once the adapter is
    /// disposed.
    /// </summary>
    public class SpartanCommAdapter : ReactiveObservableBase, IAsyncInitialization, ICommAdapter, IActivatableReactiveObject, IActivatableViewModel, IDisposable
    {
        private Task _initialization;
        public Task Initialization
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _initialization; }
        }

        private bool _isDisposed;
        public bool IsDisposed
        {
            get { return _isDisposed; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Only a real change raises PropertyChanged, so setting the same value twice sends
                // one notification.
                if(_isDisposed != value)
                {
                    _isDisposed = value;
                    OnPropertyChanged();
                }
            }
        }

        private ObservableAsPropertyHelper<ISpartanMeterModel> _myModel;
        private ISpartanMeterModel MyModel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _myModel.Value; }
        }

        private IMeterModel _model;
        public IMeterModel Model
        {
            get { return _model; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // A null value is ignored, so once set, Model can never be cleared back to null.
                if (value != null && _model != value)
                {
                    _model = value;
                    OnPropertyChanged();
                }

            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SpartanCommAdapter(IMeterModel model)
        {
            Model = model;
            // Registration with the model runs only when the adapter is activated; until then
            // MyModel has no backing helper.
            this.WhenActivated(d => RegisterWithModel(d));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private async void RegisterWithModel(CompositeDisposable d)
        {
            await Model.Initialization;

            // This causes some kind of back-reference that breaks the model's ability to be garbage collected.
            _myModel = this.WhenAnyValue(x => x.Model).Select(x => (ISpartanMeterModel)x).ToProperty(this, x => x.MyModel, scheduler: RxApp.MainThreadScheduler).DisposeWith(d);
        }

        /// <summary>
        /// The flag is set at once so DoNuiCommand rejects new calls, while the public notification
        /// arrives about one second later.
        /// </summary>
        override protected void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                // schedule the dispose to happen 
                Task.Delay(1000).ContinueWith(t => {
                    // tell the rest of the world
                    OnPropertyChanged(nameof(IsDisposed));
                });

                // This line runs before the delayed task, which then raises the notification.
                _isDisposed = true;
            }

        }

        private CompositeDisposable _disposables;
        private int _activatedCount = 0;

        private readonly int TIMEOUT_FOR_SETTINGS_KICKOUT;

        private async Task<JsonResponse> DoNuiCommand(NetCommand command, CancellationToken ct)
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException("This Comm adapter was disposed.");
            }

            return await MyModel.NetComm.SendCommand(command, ct);
        }

        /// <summary>
        /// Returns (false, default) on any exception instead of throwing; the payload is turned
        /// into T by serializing json_data and deserializing it again.
        /// </summary>
        public async Task<(bool Result, T Output)> GetCommand<T>(string command, bool doPost = false)
        {
            try
            {
                var result = await DoNuiCommand(command, new CancellationToken());
                var output = JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(result.Json));
                return (result.Success, output);
            }
            catch (Exception e)
            {
                return (false, default(T));
            }
        }

        /// <summary>
        /// Goes straight to NetComm and skips the disposed check in DoNuiCommand.
        /// </summary>
        public async Task<JsonResponse> GetResponse(string command, bool doPost = false)
        {
            return await MyModel.NetComm.SendCommand(command, new CancellationToken());

        }

        public async Task<RawResponse> GetRawResponse(string command, bool doPost = false)
        {
            var result = await MyModel.NetComm.SendCommand(command, new CancellationToken());
            return JsonConvert.DeserializeObject<RawResponse>(JsonConvert.SerializeObject(result.Json));
        }

        public async Task<JsonResponse> SetResponse(string command, object param = null, bool doPost = false, CancellationToken ct = default(CancellationToken))
        {
            return await DoNuiCommand(command, ct);
        }

        /// <summary>
        /// Both branches give the same cast, so doPost has no effect; the cast throws if json_data
        /// is not a string.
        /// </summary>
        public async Task<string> GetTheData(string command, bool doPost = false)
        {
            var result = await DoNuiCommand(command, new CancellationToken());
            if (doPost)
            {
                return (string)result.Json;
            }
            else
            {
                return (string)result.Json;
            }
        }

        /// <summary>
        /// offset and blockSize choose one block of the file, so a whole file is read by calling
        /// this repeatedly with increasing offsets.
        /// </summary>
        public async Task<byte[]> GetFile(string filename, int offset, int blockSize)
        {
            using (var request = new GetFileCommand(filename, offset, blockSize))
            {
                var result = await MyModel.NetComm.SendCommand(request, new CancellationToken());

                // Above calls should throw if they don't execute, so it is safe to dereference the result
                return result.Data;
            }
        }

        /// <summary>
        /// Costs three round trips: two inside GetReadOnlySettings and one more here.
        /// </summary>
        public async Task<JObject> GetSettings()
        {
            // Some older FW versions had bugs that caused more settings 
            // to be returned than could be set
            var readOnlySettings = await GetReadOnlySettings();

            var settings = await DoNuiCommand(CommConstants.GET_SETTINGS, new CancellationToken());

            var workingSettings = (JObject)settings.Json;

            // The filter does not depend on x, so it keeps either every read-only key or none,
            // based on the firmware version compared with "0.5.00".
            var settingsToRemove = readOnlySettings.Where(x => MyModel.MemMapStatic.FWversion < "0.5.00").ToArray();

            foreach (var setting in settingsToRemove)
            {
                workingSettings.Remove(setting);
            }

            return workingSettings;
        }

        /// <summary>
        /// Sends newSettings unchanged; the return value is the settings read before the write with
        /// read-only keys removed, not the meter's state after it.
        /// </summary>
        public async Task<JObject> PostSettings(JObject newSettings)
        {

            // Some older FW versions had bugs that caused more settings 
            // to be returned than could be set
            var readOnlySettings = await GetReadOnlySettings();

            var settings = await DoNuiCommand(CommConstants.GET_SETTINGS, new CancellationToken());

            var workingSettings = (JObject)settings.Json;

            var settingsToRemove = readOnlySettings.Where(x => MyModel.MemMapStatic.FWversion < "0.5.00").ToArray();

            foreach (var setting in settingsToRemove)
            {
                workingSettings.Remove(setting);
            }

            var setSettings = new SetSettingsCommand(newSettings);

            var result = await DoNuiCommand(setSettings, new CancellationToken());

            // Give meter a little time to process settings          
            await Task.Delay(1000);

            return workingSettings;
        }

        /// <summary>
        /// Returns keys that appear in the full settings list but not in the read-write list. For
        /// example, all {a,b,c} and rw {b} give {a,c}.
        /// </summary>
        public async Task<HashSet<string>> GetReadOnlySettings()
        {
            var all = (await GetResponse(CommConstants.GET_SETTINGS)).Json;
            var rw = (await GetResponse(CommConstants.GET_SETTINGS_RW)).Json;

            var result = new HashSet<string>();
            // Each token is cast to JProperty, so json_data must be a JSON object; any other shape
            // throws.
            foreach (JToken token in all)
            {
                result.Add(((JProperty)token).Name);
            }
            foreach (JToken token in rw)
            {
                result.Remove(((JProperty)token).Name);
            }

            return result;

        }
    }
}
