/*
 * Extends the 831A meter model with write-only state properties and reactive wiring that turns
 * model changes into meter commands. The constructor reuses the base class's initialization task.
 * SubscribeToMeterChanges waits for that task and then adds three subscriptions to the supplied
 * CompositeDisposable. The first packs run state and flags into a mask for UpdateMeterState, the
 * second forwards Power to SetPower, and the third runs Settings use cases. Errors caught in these
 * handlers and in the magnetic-scan start are reported through Notify.Default.SendError rather
 * than rethrown.
 */
#region Using Directives

using BrireTo.SDK.ObviRa.Repository;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.ObviRa.Interface;
using System;
using System.Net.Http;
using System.Reactive.Disposables;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Command = BrireTo.SDK.LorvaDex.Core.Command;
using DownloadCause = BrireTo.SDK.LorvaDex.Core.DownloadCause;
using Security = BrireTo.SDK.LorvaDex.Core.Security;
using FileNode = BrireTo.SDK.LorvaDex.Core.FileNode;
using BrireTo.SDK.ObviRa.Entities;
using Newtonsoft.Json;
using Advanced = BrireTo.SDK.LorvaDex.Core.Advanced;
using BrireTo.SDK.ObviRa.Utilities;
using BrireTo.SDK.VelnoVia.Firmware;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Linq;
using ReactiveUI;
using Notify = BrireTo.SDK.LorvaDex.Services.Notify;
using BrireTo.SDK.TeldeVex.Interface;
#endregion

namespace BrireTo.SDK.ObviRa.Models {
    [SuppressMessage("ReSharper", "ArrangeObjectCreationWhenTypeEvident")]
    [SuppressMessage("ReSharper", "TryStatementWithDefaultFinallyBlock")]
    [SuppressMessage("ReSharper", "ArrangeObjectCreationWhenTypeNotEvident")]
    public partial class M831CMeterModel : M831AMeterModel, I831CMeterModel
    {
        private Task _initialization;
        /// <summary>
        /// Returns the task captured in the constructor, so awaiting it waits on the same work as
        /// the 831A model's initialization.
        /// </summary>
        public override Task Initialization { [MethodImpl(MethodImplOptions.NoInlining)] get => _initialization; }

        /// <summary>
        /// The 831C model is initialized when the 831A model is.
        /// </summary>
        public M831CMeterModel() {
            // base.Initialization is read only once, here, so this model keeps whatever task the
            // base exposed at construction time.
            _initialization = base.Initialization;
        }

        private bool _isDisposed;
        public override bool IsDisposed { [MethodImpl(MethodImplOptions.NoInlining)] set => _isDisposed = value; }

        private uint _indicatorFlags;
        public uint IndicatorFlags { [MethodImpl(MethodImplOptions.NoInlining)] set => _indicatorFlags = value; }

        private uint _indicator2Flags;
        public uint Indicator2Flags { [MethodImpl(MethodImplOptions.NoInlining)] set => _indicator2Flags = value; }

        private NotificationID _notifyId;
        public NotificationID NotifyId { [MethodImpl(MethodImplOptions.NoInlining)] set => _notifyId = value; }

        private NotificationFlag _notifyFlags;
        public NotificationFlag NotifyFlags { [MethodImpl(MethodImplOptions.NoInlining)] set => _notifyFlags = value; }

        private bool _isRecoveryImageSet;
        public bool IsRecoveryImageSet { [MethodImpl(MethodImplOptions.NoInlining)] set => _isRecoveryImageSet = value; }

        private string _unbundlingMessages;
        public string UnbundlingMessages { [MethodImpl(MethodImplOptions.NoInlining)] set => _unbundlingMessages = value; }

        private CoreState _coreSlmState;
        public CoreState CoreState { [MethodImpl(MethodImplOptions.NoInlining)] set => _coreSlmState = value; }

        private int _sockId;
        public int SockId { [MethodImpl(MethodImplOptions.NoInlining)] set => _sockId = value; }

        private bool _hadConnectedWebSocket;
        public bool HadConnectedWebSocket { [MethodImpl(MethodImplOptions.NoInlining)] set => _hadConnectedWebSocket = value; }

        /// <summary>
        /// Created with the instance; Dispose releases whatever has been added to it.
        /// </summary>
        private CompositeDisposable _disposables = new CompositeDisposable();
        private readonly uint _uploadMaxRetries;
        private readonly uint _uploadBlockSize;
        private readonly IAsyncConditional _asyncConditional;
        /// <summary>
        /// Holds 1 while the run state is Waiting or Running and 0 otherwise, written atomically by
        /// the run-state subscription.
        /// </summary>
        private int _activatedCount;
        private readonly int _cmdDelay;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing) {
            // The null-conditional call lets Dispose run even if the collection was never
            // assigned.
            _disposables?.Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private async void SubscribeToMeterChanges(CompositeDisposable d) {
            if (Initialization != null)
                await Initialization;
            // Fires whenever any of the four values changes, handing all four as one tuple, so the
            // mask is always rebuilt from the full current state.
            d.Add( this.WhenAnyValue( x => x.Runs, x => x.Logging, x => x.Limited, x => x.Battery ).Subscribe( t => {
                bool isActivated = t.Item1 == RunState.Waiting || t.Item1 == RunState.Running;
                Interlocked.Exchange( ref _activatedCount, isActivated ? 1 : 0 );
                int mask;
                // The mask starts from the run state's hash code, and any run state other than
                // Waiting or Running falls back to Off.
                switch ( t.Item1 ) {
                    case RunState.Waiting:
                        mask = RunState.Waiting.GetHashCode();
                        break;
                    case RunState.Running:
                        mask = RunState.Running.GetHashCode();
                        break;
                    default:
                        mask = RunState.Off.GetHashCode();
                        break;
                }

                // Each true flag ORs in one bit. For example, Running with Logging and Battery set
                // and Limited clear gives Running | Logging | Pgood.
                if ( t.Item2 )
                    mask |= MeterState.Logging.GetHashCode();
                if ( t.Item3 )
                    mask |= MeterState.Limited.GetHashCode();
                if ( t.Item4 )
                    mask |= MeterState.Pgood.GetHashCode();

                // The update task is discarded, so the subscription does not wait for it and its
                // failures are not observed here.
                Task unused = this.UpdateMeterState( mask );
            }));
            // The handler awaits SetPower inside try, so a failed power change is reported instead
            // of escaping the observable.
            d.Add( this.WhenAnyValue( x => x.Power ).Subscribe( async x => {
                try {
                    await this.SetPower( x );
                }
                catch ( Exception y ) {
                    Notify.Default.SendError( y );
                }
            }));
            d.Add( this.WhenAnyValue(x => x.Settings).Subscribe(async v => {
                // Only these three use cases act; any other Settings value falls through the
                // switch with no effect.
                switch ( v ) {
                    case UseCase c when c == UseCase.ResetFlags:
                        try {
                            // Cancels the deferred task registered under the key "notify".
                            await CancelDeferredTask( "notify" );
                        }
                        catch ( Exception ex ) {
                            Notify.Default.SendError( ex );
                        }
                        break;
                    case UseCase r when r == UseCase.ClearReports:
                        try {
                            // When the delete of stored results does not succeed, the B91 command
                            // is written to the connection as a second step.
                            JsonResponse j0 = await TurboDelete(FileType.Results);
                            if ( !j0.Success )
                                await this.DoConnectionWriteAsync( Command.B91() );
                        }
                        catch ( Exception e ) {
                            Notify.Default.SendError(e);
                        }
                        break;
                    case UseCase f when f == UseCase.UploadResourceFiles:
                        try {
                            // The list is read and the property cleared before the upload starts,
                            // so the same list is not uploaded again by a later trigger; a null
                            // list uploads nothing.
                            string[] meterFileList = this.MeterFileList;
                            this.MeterFileList = null;
                            if ( meterFileList != null ) {
                                // The upload is not awaited, so this catch sees only exceptions
                                // thrown synchronously by the call.
                                Task unused = this.UploadResourceFiles( meterFileList );
                            }
                        }
                        catch (Exception ex) {
                            Notify.Default.SendError(ex);
                        }
                        break;
                }
            }));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshRunState(RunState state) {
            // Starts the run-state update without awaiting it, so callers return at once.
            Task unused = this.UpdateRunState(state);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartAgencyMagneticScan((bool, Agency) z) {
            try {
                // Does nothing when there is no connection.
                if (Connection != null) {
                    // The scan starts with a default MeterMagnetScan value and the given agency,
                    // and it is not awaited.
                    Task unused = Connection.StartMagneticScanAsync(default(Advanced.MeterMagnetScan), z.Item2);
                }
            }
            catch (Exception ex) {
                Notify.Default.SendError(ex);
            }
        }
    }
}
