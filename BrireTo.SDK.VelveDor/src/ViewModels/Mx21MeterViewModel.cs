/*
 * Extends the M730 meter view model with reactive wiring for an Mx21 meter. On activation it
 * builds commands and adds its subscriptions to the activation's CompositeDisposable. Those
 * subscriptions watch the auto-download and auto-connect commands, the connection flag and the
 * agency. Connection and agency changes both run the SD card check, and a failed check can open an
 * error dialog that leads to a card refresh. When auto-download execution finishes with the port
 * Ready, DownloadUpdates is started.
 */
namespace BrireTo.SDK.VelveDor.ViewModels
{
	using System;
	using System.Linq;
	using System.Reactive.Concurrency;
	using System.Reactive.Disposables;
	using System.Reactive.Linq;
	using System.Reactive.Threading.Tasks;
	using System.Runtime.CompilerServices;
	using System.Threading.Tasks;

	using BrireTo.SDK.LorvaDex.Core;
	using BrireTo.SDK.LorvaDex.Extensions;
	using BrireTo.SDK.LorvaDex.Interface;
	using BrireTo.SDK.ObviRa.Base;
	using BrireTo.SDK.ObviRa.Interface;
	using BrireTo.SDK.VelveDor.Interface;
	using BrireTo.SDK.VelveDor.Utilities;
	using BrireTo.SDK.VelveDor.ViewModels.Dialogs;

	using Newtonsoft.Json.Linq;

	using ReactiveUI;

	public partial class Mx21MeterViewModel : M730MeterViewModel, IMx21MeterViewModel
	{
		private readonly Task _initialization;
		private bool _isDisposed;

		private readonly ObservableAsPropertyHelper<bool> _firmwareUpdateAvailable;
		private readonly ObservableAsPropertyHelper<bool> _optionsUpdateAvailable;

		private bool _isSdCardMinFreeMem;
		private bool _isSdCardValid;
		private string _sdCardInvalidReason;
		private readonly float _sdCardFreeMemThreshold;

		private CompositeDisposable _disposables;

		private int _activatedCount;

		public override Task Initialization
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _initialization; }
		}

		public override bool IsDisposed
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _isDisposed = value; }
		}

		public override bool FirmwareUpdateAvailable
		{
			// Reads false while the helper is still null, so the property can be read before the
			// helper exists without throwing.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _firmwareUpdateAvailable != null && _firmwareUpdateAvailable.Value; }
		}

		public override bool OptionsUpdateAvailable
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _optionsUpdateAvailable != null && _optionsUpdateAvailable.Value; }
		}

		public bool IsSdCardMinFreeMem
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _isSdCardMinFreeMem = value; }
		}

		public bool IsSdCardValid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _isSdCardValid = value; }
		}

		public string SdCardInvalidReason
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _sdCardInvalidReason = value; }
		}

		/// <summary>
		/// The as cast yields null when Model does not implement ISpartanMeterModel.
		/// </summary>
		public ISpartanMeterModel MyModel => Model as ISpartanMeterModel;

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			// With disposing false the method returns before disposing the activation
			// subscriptions and before calling the base Dispose.
			if (!disposing) return;

			_disposables.Dispose();

			base.Dispose(disposing);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private async void OnActivated(CompositeDisposable d)
		{
			// While IsLoading is true, nothing is built or subscribed for this activation.
			if (IsLoading) return; // parent not done

			// The command can execute only while OptionsUpdateAvailable is true, which WhenAny
			// tracks and pushes as the canExecute stream.
			OkayEnableOptionsCommand = ReactiveCommand.Create(
				async () =>
				{
					await SendMeterCommand(MeterCommandEnum.OkayEnableOptions).ConfigureAwait(Constants.CAPTURE_CONTEXT);
				},
				this.WhenAny(
					x => x.OptionsUpdateAvailable,
					x => x.GetValue()))
				.DisposeWith(d);

			AutoCompleteDownloadsCommand.Query
				.Subscribe(OnAutoCompleteDownloadsChanged)
				.DisposeWith(d);

			// Synchronize(listGate) runs the executing-state callbacks under the same lock, so
			// they do not overlap.
			AutoCompleteDownloadsCommand.CommandBase
				.Synchronize(listGate)
				.Subscribe(OnAutoCompleteDownloadsExecutingChanged)
				.DisposeWith(d);

			AutoConnectCommand.Query
				.Subscribe(OnAutoConnectChanged)
				.DisposeWith(d);

			// Skip(1) drops the current value that WhenAnyValue emits on subscription. Throttle
			// waits for 1.1 seconds of quiet, so a connect and disconnect inside that window
			// delivers only the final state, on the main thread.
			this.WhenAnyValue(x => x.IsDeviceConnected)
				.Skip(1)
				.Throttle(TimeSpan.FromSeconds(1.1))
				.ObserveOn(RxApp.MainThreadScheduler)
				.Subscribe(OnDeviceConnectedChanged)
				.DisposeWith(d);

			// DistinctUntilChanged keeps a repeated equal Agency from running the SD card check
			// again.
			this.WhenAnyValue(x => x.Agency)
				.DistinctUntilChanged()
				.Subscribe(OnAgencyChanged)
				.DisposeWith(d);

			// The insert-or-update runs on the task pool scheduler with a null canExecute. An
			// argument that is not a MeterModelBase reaches InsertOrUpdateAsync as null.
			SetModelCommand = ReactiveCommand.CreateFromObservable(
				(object m) => {
					return LDSpartanDatabase.InsertOrUpdateAsync(m as MeterModelBase).ToObservable();
				},
				null, RxApp.TaskpoolScheduler);

			SaveModelCommand = ReactiveCommand.CreateFromObservable(
				() => {
					return LDSpartanDatabase.InsertOrUpdateAsync(MyModel as MeterModelBase).ToObservable();
				});

			// The busy "Connecting" dialog is driven by the connection manager's
			// ConnectingCommand.IsExecuting stream.
			await Sys.DialogService.BusyDialogHandle(
				_connectionManager.ConnectingCommand.IsExecuting,
				null,
				null,
				new Dialogs.DialogContentViewModel
				{
					Header = "Connecting",
					Content = "Please wait"
				});
		}

		private async void OnAutoCompleteDownloadsChanged(bool hasUpdates)
		{
			string title;

			// The null-conditional call skips the notification when CommandBase is null.
			AutoCompleteDownloadsCommand.CommandBase?.SafeOnCanExecuteChanged();
			if (hasUpdates)
			{
				SdCardVM.PushIndeterminateProgress("Checking firmware...");

				await Sys.UpdateManager.UpdateAll(MyModel).ConfigureAwait(Constants.CAPTURE_CONTEXT);
			}
			else
			{
				title = string.Format(LocalizedString("UpdatingFormat"), MyModel.SerialNumber);
				SdCardVM.CurrentTask = title;
				List.SelectMode = Utility.SelectMode.None;
				AutoCompleteDownloadsCommand.SafeOnCanExecuteChanged();
			}
		}

		private async void OnAutoCompleteDownloadsExecutingChanged(bool isExecuting)
		{
			// DownloadUpdates starts only after execution has ended and the port reports Ready,
			// and it runs after yielding to the main thread scheduler. If execution ends without a
			// ready device, only the indeterminate progress is removed. A true value does nothing.
			if (!isExecuting && Device != null && Device.State == PortState.Ready)
			{
				await RxApp.MainThreadScheduler.Yield();
				await DownloadUpdates((MeterModelBase)MyModel, false).ConfigureAwait(Constants.CAPTURE_CONTEXT);
			}
			else
			{
				if (!isExecuting)
					SdCardVM.RemoveIndeterminateProgress();
			}
		}

		private async void OnAutoConnectChanged(bool connected)
		{
			// AutoConnectCommand only used if Options upload available
			if (connected && OptionsUpdateAvailable)
			{
				// The yield moves the continuation onto the main thread scheduler before the
				// command runs.
				await RxApp.MainThreadScheduler.Yield();

				await AutoConnectCommand.SafeExecute().ConfigureAwait(Constants.CAPTURE_CONTEXT);
			}

		}

		private async void OnDeviceConnectedChanged(bool isConnected)
		{
			var valid = await ValidSdCard().ConfigureAwait(Constants.CAPTURE_CONTEXT);
			if (!valid && isConnected)
			{
				var invalidReason = GetInvalidReason();
				var sdcardErrorDialogViewModel = new SdCardErrorDialogViewModel(this) { SdCardError = invalidReason };

				var result = await Sys.DialogService.MessageHandle(sdcardErrorDialogViewModel,
					null,
					null).ConfigureAwait(Constants.CAPTURE_CONTEXT);

				// A null dialog result counts as refresh, so only an explicit false skips
				// UpdateSdCard. For example, closing with null gives !false || ..., which is true.
				var refresh = !result.HasValue || result.Value;
				if (refresh)
					UpdateSdCard();
			}
			else if (!valid)
			{
				// If the card is invalid while disconnected, only the free-space text changes and
				// no dialog opens.
				SdCardFreeText = string.Format(LocalizedString("SdCardCapacityNotSupported"), None);
			}
		}

		private async void OnAgencyChanged(Agency agency)
		{
			var valid = await ValidSdCard().ConfigureAwait(Constants.CAPTURE_CONTEXT);
				// This check uses Device != null, where the connection handler uses its
				// isConnected argument.
				if (!valid && Device != null)
				{
					var invalidReason = GetInvalidReason();
					var sdcardErrorDialogViewModel = new SdCardErrorDialogViewModel(this) { SdCardError = invalidReason };

					var result = await Sys.DialogService.MessageHandle(sdcardErrorDialogViewModel,
						null,
						null).ConfigureAwait(Constants.CAPTURE_CONTEXT);

					var refresh = !result.HasValue || result.Value;
					if (refresh)
						UpdateSdCard();
				}
				else if (!valid)
				{
					SdCardFreeText = string.Format(LocalizedString("SdCardCapacityNotSupported"), None);
				}


		}
	}
}
