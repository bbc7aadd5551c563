/*
 * Extends the M730 meter model, reusing its initialization task and adding two write-only
 * indicator flag words. Activation keeps the supplied CompositeDisposable and, through
 * ActivationChange, subscribes Initialized to IsActivated and AgencyChanged to each non-null
 * Agency. Setting IsDisposed to true disposes those subscriptions, while Dispose(bool) only flips
 * the flag.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using ReactiveUI;

using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.ObviRa.Interface;

namespace BrireTo.SDK.ObviRa.Models
{
    public class Mx21MeterModel : M730MeterModel, IMx21MeterModel
    {
        #region Fields

        private Task _initialization;
        private bool _isDisposed;

        private UInt32 _indicatorFlags;
        private UInt32 _indicator2Flags;
        private CompositeDisposable _disposables;
        private int _activatedCount;
        #endregion Fields

        #region Properties

        public override Task Initialization
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _initialization; }
        }

        /// <summary>
        /// The x21 model is initialized when the 730 model is.
        /// </summary>
        public Mx21MeterModel()
        {
            // Taken once at construction; the base getter is called non-virtually, so this
            // override cannot recurse into itself.
            _initialization = base.Initialization;
        }

        public override bool IsDisposed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isDisposed = value;
                // Before Activation stores a container, _disposables is null and nothing is
                // disposed; repeated true assignments are harmless because CompositeDisposable
                // ignores Dispose after the first.
                if (_isDisposed == true)
                    _disposables?.Dispose();
            }
        }

        public UInt32 IndicatorFlags
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _indicatorFlags = value; }
        }

        public UInt32 Indicator2Flags
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _indicator2Flags = value; }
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

                // Writing the field directly bypasses the IsDisposed setter, so the activation
                // subscriptions are not disposed by this path.
                _isDisposed = true;
            }
        }
        #endregion Disposal

        #region Observation and Activation

        [MethodImpl(MethodImplOptions.NoInlining)]
        private async void Activation(CompositeDisposable d)
        {
            _disposables = d;

            // WhenAnyValue emits the current value on subscription, so Initialized runs at once;
            // the Where keeps a null Agency from reaching AgencyChanged.
            await this.ActivationChange(d,
                t => t.WhenAnyValue(x => x.IsActivated)
                       .Subscribe(this.Initialized),
                t => t.WhenAnyValue(x => x.Agency)
                       .Where(y => y != null)
                       .Subscribe(this.AgencyChanged));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SettingChanged((bool, Agency) z)
        {
            // Only the flag matters: the Agency in Item2 is ignored, and a false flag leaves the
            // meter untouched.
            if (z.Item1 == true)
            {
                this.Synchronize(); // Need to reupdate meter
            }
        }

        #endregion Observation and Activation
    }
}
