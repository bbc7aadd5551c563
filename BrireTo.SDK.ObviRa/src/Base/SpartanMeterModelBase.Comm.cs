using System;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using BrireTo.SDK.ObviRa.Interface;
using BrireTo.SDK.ObviRa.Utilities;

namespace BrireTo.SDK.ObviRa.Base
{
    public abstract partial class SpartanMeterModelBase
    {
        private NetComm _netComm;
        private CancellationTokenSource _liveDataCancel;

        /// <summary>
        /// The command channel over the model's current connection.
        /// </summary>
        public NetComm NetComm => _netComm ?? (_netComm = new NetComm(() => Connection));

        /// <summary>
        /// The meter's firmware and hardware versions as the model knows them now.
        /// </summary>
        public SpartanMemMapStatic MemMapStatic => new SpartanMemMapStatic(FirmwareVersion, HardwareVersion);

        /// <summary>
        /// Whether the model has a connection to the meter.
        /// </summary>
        public bool Connected => Connection != null;

        /// <summary>
        /// The meter's file list; null when the meter refused.
        /// </summary>
        protected Task<JArray> GetDirectoryFromMeter() => GetDataFileList();

        /// <summary>
        /// Starts the live readings (the status read again and again, <c>_LiveDataSleepTime</c> ms
        /// apart) when they are off, and stops them when they run.
        /// </summary>
        protected void StartStopLiveReadings()
        {
            if (UpdatingLiveData || UpdatingLiveDataLoopRunning)
            {
                _liveDataCancel?.Cancel();
                SetUpdatingLiveData(false);
                return;
            }

            var cancel = new CancellationTokenSource();
            _liveDataCancel = cancel;
            SetUpdatingLiveDataLoopRunning(true);
            SetUpdatingLiveData(true);

            Task.Run(async () =>
            {
                try
                {
                    while (!cancel.IsCancellationRequested && Connected)
                    {
                        await RefreshStatus(StatusUpdateFunc, default, cancel.Token, CommAdapter);
                        await Task.Delay(_LiveDataSleepTime > 0 ? _LiveDataSleepTime : DEFAULT_STATUS_INTERVAL_MS, cancel.Token);
                    }
                }
                catch (OperationCanceledException)
                {
                    // Stopped on purpose.
                }
                catch (Exception ex)
                {
                    _log.Error(ex);
                }
                finally
                {
                    SetUpdatingLiveDataLoopRunning(false);
                    SetUpdatingLiveData(false);
                }
            });
        }
    }
}
