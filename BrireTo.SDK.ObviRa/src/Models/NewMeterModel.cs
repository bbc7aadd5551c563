/*
 * Defines a meter model on MeterModelBase that reuses the base initialization task, reports a
 * fixed model key, and disposes the subscriptions stored by Activation when IsDisposed is set to
 * true. CreateAsync is the construction path: it builds a TCP connection for the given port,
 * connects it using the serial number, runs device lookup, and only then hands the meter back.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using ReactiveUI;

using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.BraviRa.Models;
using BrireTo.SDK.ObviRa.Base;
using BrireTo.SDK.ObviRa.Connection;
using BrireTo.SDK.ObviRa.Interface;

namespace BrireTo.SDK.ObviRa.Models
{
    public partial class NewMeterModel : MeterModelBase, INewMeterModel
    {
        #region Fields

        private Task _initialization;
        private CompositeDisposable _disposables;
        private int _activatedCount;

        private bool _isDisposed;

        #endregion Fields

        #region Properties

        public override Task Initialization
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _initialization; }
        }

        /// <summary>
        /// The new-meter model is initialized when the meter model is.
        /// </summary>
        public NewMeterModel()
        {
            // Copied once at construction, so Initialization always returns the task the base
            // class exposed at that moment.
            _initialization = base.Initialization;
        }

        public override string ModelKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return "---"; }
        }

        public override bool IsDisposed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isDisposed = value;
                // Null-conditional because _disposables stays null until Activation runs; setting
                // false only records the value.
                if (_isDisposed == true)
                    _disposables?.Dispose();
            }
        }
        #endregion Properties

        #region Disposal

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (_isDisposed == false)
            {
                if (disposing == true)
                {
                }

                // Sets the field, not the IsDisposed property, so the stored subscriptions are not
                // disposed here.
                _isDisposed = true;
            }
        }

        #endregion Disposal

        #region Observation and Activation

        [MethodImpl(MethodImplOptions.NoInlining)]
        private async void Activation(CompositeDisposable d)
        {
            _disposables = d;

            await this.ActivationChange(d,
                t => t.WhenAnyValue(x => x.IsActivated)
                       .Subscribe(this.Initialized),
                t => t.WhenAnyValue(x => x.Agency)
                       .Where(y => y != null)
                       .Subscribe(this.AgencyChanged));
        }

        #endregion

        #region AsyncInitialization and Activation

        /// <summary>
        /// Declared with new, so it hides rather than overrides; the serial number goes both to the
        /// model and to ConnectAsync.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public new static async Task<IMeterModel> CreateAsync(int port = -1, string serialNumber = "SN", ILogProvider logProvider = null)
        {
            logProvider?.Debug("--   NewMeterModel.CreateAsync(...)");
            var connection = new TcpConnection(port);

            var meter = new NewMeterModel()
            {
                MeterConnection = connection,
                LogProvider = logProvider,
                SerialNumber = serialNumber
            };
            // MeterConnection must already be set by the initializer; if ConnectAsync or
            // DeviceLookUp throws, the returned task faults and the caller never receives the
            // meter.
            await meter.MeterConnection.ConnectAsync(serialNumber);
           
            await meter.DeviceLookUp();
            return meter;
        }


        #endregion AsyncInitialization and Activation
    }

}
