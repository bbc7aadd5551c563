using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Runtime.Serialization.Json;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.MVVM;
using BrireTo.SDK.ObviRa.Abstract;
using BrireTo.SDK.ObviRa.Interface;
using BrireTo.SDK.ObviRa.Packets;
using BrireTo.SDK.ObviRa.Packets.Events;
using BrireTo.SDK.ObviRa.Packets.Events.Interface;
using BrireTo.SDK.VelveDor.Utility;
using DrariTec.Views;
using ReactiveUI;
using Xamarin.Forms;

namespace DrariTec.Utilities
{
    /// <summary>
    ///     Handles all command based communications between the <see cref="Protocol" /> and the
    ///     <see cref="BLEConnection" />
    /// </summary>
    public class MobileCommAdapter : ReactiveObservableBase, IAsyncInitialization, ICommAdapter
    {
        private Task _initialization;
        private bool _isDisposed;
        private ObservableAsPropertyHelper<BLEConnection> _bleConnection;
        private ObservableAsPropertyHelper<ISpartanMeterModel> _myModel;
        private IMeterModel _model;
        private CompositeDisposable _disposables;
        private int _activatedCount;
        private readonly int TIMEOUT_FOR_SETTINGS_KICKOUT;

        /// <summary>
        ///     The loading task
        /// </summary>
        public Task Initialization => _initialization;

        /// <summary>
        ///     Default Constructor: the adapter is active from the start, until it is disposed
        /// </summary>
        public MobileCommAdapter(IMeterModel model)
        {
            Model = model;
            _disposables = new CompositeDisposable();
            _initialization = Activate(_disposables);
        }

        public bool IsDisposed
        {
            get => _isDisposed;
            set => _isDisposed = value;
        }

        private BLEConnection BleConnection => _bleConnection.Value;

        private ISpartanMeterModel MyModel => _myModel.Value;

        public IMeterModel Model
        {
            get => _model;

            set => _model = value;
        }

        #region IDisposable Support

        /// <summary>
        ///     Dispose the object (if it has not already been disposed)
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!_isDisposed)
                {
                    _disposables.Dispose();
                    _initialization = null;
                    _isDisposed = true;
                }
            }
        }

        /// <summary>
        ///     Activate the object while it is on screen (handles all BLE events), then learn the
        ///     packet ids of the meter's settings: their places in its settings list, from 1
        /// </summary>
        private async Task Activate(CompositeDisposable d)
        {
            // Just in case the connection wasn't set before activating
            _bleConnection = LDService.Connection().Select(connection => connection as BLEConnection).ToProperty(this, x => x.BleConnection);
            // This follows whichever connection BleConnection currently holds, so model updates
            // switch to a new connection when it changes.
            _myModel = this.WhenAnyObservable(x => x.BleConnection.ModelUpdated).Select(model => model as ISpartanMeterModel).ToProperty(this, x => x.MyModel);

            // Don't activate more than once
            if (Interlocked.Increment(ref _activatedCount) > 1)
            {
                // Later calls still rebuild the two property helpers above but never add a second
                // packet subscription, so each packet is handled only once.
                return;
            }

            // Make sure that the entire operation starts on a background thread
            await Task.Factory.StartNew(() =>
            {
                // The subscription stays live until the activation disposable d is disposed.
                this.WhenAnyObservable(x => x.BleConnection.PackReceived).Subscribe(received =>
                {
                    // Only the header is needed here to pick the command; the typed packet classes
                    // below take the whole raw packet.
                    var packet = PacketHelpers.ReadPacket(received.Packet);

                    if (packet.Command == PacketCommand.PerformCalibrationStimulus)
                    {
                        var stimulusPacket = new PerformCalibrationStimulusPacket(received.Packet);
                        stimulusPacket.Perform();
                    }

                    if (packet.Command == PacketCommand.ReportEventStatus)
                    {
                        // Byte 3 selects the event source. Sources other than the three listed are
                        // ignored.
                        switch (received.Packet[3])
                        {
                            case (byte) EventStatusSource.Evaluation:
                                var evalPacket = new ReportEvaluationStatusPacket(received.Packet);
                                evalPacket.Process();
                                break;

                            case (byte) EventStatusSource.Calibration:
                                var calibPacket = new ReportCalibrationStatusPacket(received.Packet);
                                calibPacket.Process();
                                break;

                            case (byte) EventStatusSource.Mode:
                                var modePacket = new ReportModeStatusPacket(received.Packet);
                                modePacket.Process();
                                break;
                        }
                    }
                }).DisposeWith(d);
            }, TaskCreationOptions.LongRunning);

            var (listed, settings) = await SendCommandAndExtract<JObject>(BrireTo.SDK.ObviRa.CommConstants.GET_SETTINGS);
            if (listed && settings != null)
            {
                SettingsDefinitions.Define(settings.Properties().Select((setting, i) => new KeyValuePair<string, byte>(setting.Name, (byte) (i + 1))));
            }
        }

        #endregion

        #region ICommAdapter

        /// <summary>
        /// Sends the command.
        /// </summary>
        /// <returns>The command.</returns>
        /// <param name="command">Command.</param>
        /// <param name="timeout">Timeout.</param>
        public async Task<string> SendCommand(string command, TimeSpan? timeout = null)
        {
            // A null reply (none in time) yields a null string rather than an exception.
            return (await BleConnection.SendCommand(command, timeout))?.ResponseString;
        }

        /// <summary>
        /// Reads data from the meter (or file) block by block
        /// </summary>
        /// <returns></returns>
        /// <param name="filename">File name.</param>
        /// <param name="offset">Offset.</param>
        /// <param name="blockSize">Block size.</param>
        public async Task<byte[]> RetrieveFileRaw(string filename, int offset, int blockSize)
        {
            // Disposing the BinaryReader also disposes the in-memory copy, while this using block
            // disposes the original stream.
            using (var stream = await BleConnection.GetFileVersionWithAck(filename))
            {
                var source = stream;
                // The offset can only be applied to a seekable stream. A non-seekable one is first
                // copied whole into memory on the thread pool.
                if (!stream.CanSeek)
                {
                    source = new MemoryStream();
                    await Task.Run(() => stream.CopyTo(source));
                    source.Seek(0, SeekOrigin.Begin);
                }

                using (var br = new BinaryReader(source))
                {
                    // Past the end, ReadBytes returns what remains. For example, a 100-byte file
                    // with offset 90 and blockSize 32 gives 10 bytes, and an offset of 100 or more
                    // gives an empty array.
                    br.BaseStream.Seek(offset, SeekOrigin.Begin);

                    return br.ReadBytes(blockSize);
                }
            }
        }

        /// <summary>
        /// Sets multiple settings on the meter
        /// </summary>
        /// <returns>The settings.</returns>
        /// <param name="newSettings">New settings.</param>
        public async Task<JObject> SetSettings(JObject newSettings)
        {
            var finalResult = new JObject();
            // Settings are sent one at a time in object order. An empty input returns an empty
            // object.
            foreach (var pair in newSettings)
            {
                var reply =
                        await BleConnection.SendCommand(
                            PacketHelpers.WritePacket(PacketCommand.StringCommand, SettingsDefinitions.GetSettingId(pair.Key), pair.Value.ToString()));

                // On the first failed send the loop stops, so the result holds only the keys sent
                // before it.
                if (reply == null)
                {
                    // Unable to send data, stop
                    break;
                }

                // The reply text is stored whatever its response code, so callers must inspect the
                // value themselves.
                finalResult[pair.Key] = reply.ResponseString;
            }

            return finalResult;
        }

        /// <summary>
        /// Sends the command and returns the result as an object of the desired type
        /// </summary>
        /// <returns>The command and extract.</returns>
        /// <param name="command">Command.</param>
        /// <typeparam name="T">The type of variable to convert the command value to.</typeparam>
        public async Task<(bool, T)> SendCommandAndExtract<T>(string command)
        {
            var result = await BleConnection.SendCommand(command);
            if (result == null)
            {
                return (false, default(T));
            }

            try
            {
                switch (result.Code)
                {
                    case PacketResponse.Success:
                        if (result.ResponseString == null)
                        {
                            goto default;
                        }

                        try
                        {
                            var returnType = default(T) is string ? typeof(string) : typeof(T);

                            // An enum reply must be an integer that the enum defines. A
                            // non-numeric reply throws in Convert.ToInt32 and ends up as a failure
                            // through the catch.
                            if (returnType.IsEnum)
                            {
                                // Special case for enums
                                if (!Enum.IsDefined(returnType, Convert.ToInt32(result.ResponseString)))
                                {
                                    return (false, default(T));
                                }

                                // The int is cast through dynamic so it converts to the enum type
                                // T at runtime.
                                return (true, (T) (dynamic) Convert.ToInt32(result.ResponseString));
                            }

                            // Any other type is read from the reply as JSON.
                            return (true, JsonConvert.DeserializeObject<T>(result.ResponseString));
                        }
                        catch (Exception ex)
                        {
                            // A conversion error is logged and reported as (false, default)
                            // instead of being thrown.
                            Console.WriteLine("BODY CONVERSION EXCEPTION: {0}", ex.Message);
                            goto default;
                        }

                    // Every code except Success returns (false, default).
                    case PacketResponse.Invalid:
                    case PacketResponse.NakAck:
                    case PacketResponse.Nonexistent:
                    case PacketResponse.ReadOnly:
                    default:
                        return (false, default(T));
                }
            }
            catch
            {
                // Exceptions outside the conversion block are also turned into a failure result.
                return (false, default(T));
            }
        }

        #endregion
    }
}
