namespace BrireTo.SDK.VelveDor.ViewModels
{
	using System;
	using System.Threading;
	using System.Threading.Tasks;
	using System.Windows.Input;

	using BrireTo.SDK.LorvaDex.Core;
	using BrireTo.SDK.ObviRa;
	using BrireTo.SDK.ObviRa.Base;
	using BrireTo.SDK.ObviRa.Interface;
	using BrireTo.SDK.VelveDor.Interface;
	using BrireTo.SDK.VelveDor.Utilities;

	/// <summary>
	/// The x21's memory card, its port, the updates it fetches and the commands its view uses.
	/// </summary>
	public partial class Mx21MeterViewModel
	{
		private readonly object listGate = new object();
		private bool _isLoading;
		private bool _isDeviceConnected;
		private ITargetDevicePort _device;
		private string _sdCardFreeText;
		private ICommand _okayEnableOptionsCommand;
		private ICommand _setModelCommand;
		private ICommand _saveModelCommand;

		public Mx21MeterViewModel()
		{
			_initialization = base.Initialization;
			AutoCompleteDownloadsCommand = new QuestionCommand(HasUpdatesWaitingAsync);
			AutoConnectCommand = new QuestionCommand(ConnectAsync);
		}

		/// <summary>
		/// True while the view model loads its meter; activation waits for it.
		/// </summary>
		public bool IsLoading
		{
			get => _isLoading;
			set => SetProperty(ref _isLoading, value);
		}

		/// <summary>
		/// Asks whether the meter holds updates; when it does they are applied.
		/// </summary>
		public QuestionCommand AutoCompleteDownloadsCommand { get; }

		/// <summary>
		/// Connects to the meter; answers whether it connected.
		/// </summary>
		public QuestionCommand AutoConnectCommand { get; }

		public ICommand OkayEnableOptionsCommand
		{
			get => _okayEnableOptionsCommand;
			set => SetProperty(ref _okayEnableOptionsCommand, value);
		}

		/// <summary>
		/// Stores the given meter model in the local database.
		/// </summary>
		public ICommand SetModelCommand
		{
			get => _setModelCommand;
			set => SetProperty(ref _setModelCommand, value);
		}

		/// <summary>
		/// Stores this meter's model in the local database.
		/// </summary>
		public ICommand SaveModelCommand
		{
			get => _saveModelCommand;
			set => SetProperty(ref _saveModelCommand, value);
		}

		/// <summary>
		/// The port the meter is reached over; null while it has none.
		/// </summary>
		public ITargetDevicePort Device
		{
			get => _device;
			set
			{
				if (SetProperty(ref _device, value))
				{
					IsDeviceConnected = value?.Connected ?? false;
				}
			}
		}

		public bool IsDeviceConnected
		{
			get => _isDeviceConnected;
			set => SetProperty(ref _isDeviceConnected, value);
		}

		public SdCardViewModel SdCardVM { get; } = new SdCardViewModel();

		/// <summary>
		/// The meter's files.
		/// </summary>
		public MeterFileListViewModel List { get; } = new MeterFileListViewModel();

		/// <summary>
		/// The free space of the memory card as shown, or why it cannot be shown.
		/// </summary>
		public string SdCardFreeText
		{
			get => _sdCardFreeText;
			set => SetProperty(ref _sdCardFreeText, value);
		}

		/// <summary>
		/// The text shown for a value that is not there.
		/// </summary>
		public string None => LocalizedString(nameof(None));

		/// <summary>
		/// Sends <paramref name="command"/> to the meter by its name.
		/// </summary>
		public async Task SendMeterCommand(MeterCommandEnum command)
		{
			ISpartanMeterModel meter = MyModel;
			if (meter?.NetComm == null)
			{
				return;
			}

			await meter.NetComm.SendCommand(command.NameOf(), CancellationToken.None).ConfigureAwait(false);
		}

		/// <summary>
		/// Applies the updates the meter holds; <paramref name="force"/> applies them even while
		/// the memory card is not usable.
		/// </summary>
		public async Task DownloadUpdates(MeterModelBase model, bool force)
		{
			if (model == null)
			{
				return;
			}

			if (!force && !await ValidSdCard().ConfigureAwait(false))
			{
				SdCardFreeText = GetInvalidReason();
				return;
			}

			SdCardVM.PushIndeterminateProgress(LocalizedString("UpdatingFormat"));
			try
			{
				await Sys.UpdateManager.UpdateAll(model).ConfigureAwait(false);
			}
			finally
			{
				SdCardVM.RemoveIndeterminateProgress();
			}
		}

		/// <summary>
		/// Whether the memory card can be used: it is there and not in error. Keeps the reason
		/// when it cannot.
		/// </summary>
		public Task<bool> ValidSdCard()
		{
			string reason = null;
			if (!IsSdCardPresent)
			{
				reason = LocalizedString("SdCardMissing");
			}
			else if (IsSdCardInError)
			{
				reason = LocalizedString("SdCardError");
			}

			_sdCardInvalidReason = reason;
			_isSdCardValid = reason == null;
			RaisePropertyChanged(nameof(SdCardInvalidReason));
			RaisePropertyChanged(nameof(IsSdCardValid));
			return Task.FromResult(_isSdCardValid);
		}

		/// <summary>
		/// Why the memory card cannot be used; null while it can.
		/// </summary>
		public string GetInvalidReason() => _sdCardInvalidReason;

		/// <summary>
		/// Checks the memory card again and shows the result.
		/// </summary>
		public async void UpdateSdCard()
		{
			SdCardVM.PushIndeterminateProgress(LocalizedString("SdCardChecking"));
			try
			{
				bool valid = await ValidSdCard().ConfigureAwait(false);
				SdCardFreeText = valid ? null : GetInvalidReason();
			}
			finally
			{
				SdCardVM.RemoveIndeterminateProgress();
			}
		}

		private async Task<bool> HasUpdatesWaitingAsync()
		{
			ISpartanMeterModel meter = MyModel;
			if (meter == null)
			{
				return false;
			}

			string flags = await meter.CheckUpdateStatusFlagsAsync().ConfigureAwait(false);
			return !string.IsNullOrWhiteSpace(flags);
		}

		private async Task<bool> ConnectAsync()
		{
			ISpartanConnectionManager connection = ConnectionManager;
			if (connection?.ConnectingCommand == null)
			{
				return false;
			}

			await connection.ConnectingCommand.ExecuteAsync().ConfigureAwait(false);
			return MyModel?.Connection != null;
		}
	}
}
