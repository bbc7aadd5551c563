/*
 * Implements the M730 meter view model on top of the shared Spartan meter base, exposing an
 * initialization task and a disposed flag. Dispose marks the model disposed, clears the activation
 * counter and disposes any held subscriptions. Activation only awaits the initialization task, and
 * the status method checks the disposed flag inside a try/catch that reports an exception's
 * message instead of rethrowing it.
 */
using BrireTo.SDK.LorvaDex;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.MimeMex;
using BrireTo.SDK.VelveDor.Base;
using BrireTo.SDK.VelveDor.Interface;
using BrireTo.SDK.VelveDor.Utilities;
using BrireTo.SDK.VelveDor.Update;
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using BrireTo.SDK.TelvoTec;
using Newtonsoft.Json.Linq;
using NodaTime;
using ReactiveUI;
using static BrireTo.SDK.LDDialogServiceStd.DialogService;
using static BrireTo.SDK.VelveDor.Update.UpdateManager;
using static BrireTo.SDK.VelveDor.Utilities.Helpers;

namespace BrireTo.SDK.VelveDor.ViewModels
{
    public partial class M730MeterViewModel : SpartanMeterViewModelBase, IM730MeterViewModel
    {
        #region Private Members

        /// <summary>
        /// Returned by Initialization; being readonly, it can only be assigned in a constructor or
        /// field initializer.
        /// </summary>
        private readonly Task _initialization;
        private bool _isDisposed;
        /// <summary>
        /// Groups subscriptions so one Dispose call releases them all; may be null, which Dispose
        /// checks before use.
        /// </summary>
        private CompositeDisposable _disposables;
        private int _activatedCount;

        #endregion
        
        #region Public Members

        //Initialization task for the VM
        public override Task Initialization
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _initialization;
        }
        //Flag to determine if the VM has been disposed
        public override bool IsDisposed
        {
            get => _isDisposed;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _isDisposed = value;
        }

        #endregion

        #region Dispose

        //Dispose the VM
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            //Set properties
            IsDisposed = true;
            // Cleared so the counter reads zero once the model is disposed.
            _activatedCount = 0;
            
            //Dispose active disposables
            if (_disposables == null) return;
            // Disposing a CompositeDisposable disposes every item it holds, and any item added
            // afterwards is disposed at once.
            _disposables.Dispose();
        }

        #endregion

        #region VM Lifecycle

        /// <summary>
        /// As an async void method it cannot be awaited by its caller, so a fault in the awaited
        /// task is not returned to that caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private async void OnActivated(CompositeDisposable d)
        {
            //Wait for initialization to complete
            await Initialization.WithoutChangingContext();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowMeterStatus(int ind)
        {
            //Wrap everything in a try/catch
            try
            {
                //If this VM isn't disposed
                if (!IsDisposed)
                {
                }
            }
            catch (Exception ex)
            {
                // Reports only the message and swallows the exception, so callers never see a
                // failure from this method.
                ex.Message.Dump();
            }
        }
        #endregion
    }
}
