/*
 * Extends the meter model with a cached, observable list of the meter's data files.
 * GetDataFileList awaits the base listing and stores the result in FileList. Views bound to
 * FileList are notified when a new list arrives. Initialization returns the task the base model
 * created, so awaiting it waits on the base setup.
 */
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Exceptions;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.ObviRa.Base;
using BrireTo.SDK.ObviRa.Interface;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GalaSoft.MvvmLight.Messaging;
using NeoSmart.AsyncLock;
using ReactiveUI;

namespace BrireTo.SDK.ObviRa.Models
{
	public abstract class SlmMeterModelBase : MeterModelBase, ISlmMeterModel, IMeterHasSD2Flash
	{
		private const int SizeOfLdBinHeader = 20;

		private Task _initialization;
		public override Task Initialization => _initialization;

		/// <summary>
		/// The sound level meter model is initialized when the meter model is.
		/// </summary>
		protected SlmMeterModelBase()
		{
			// The base task is read once here, and the override keeps returning this stored task.
			_initialization = base.Initialization;
		}

		private JArray _fileList;

		/// <summary>
		/// The meter's data files as it listed them last.
		/// </summary>
		public JArray FileList
		{
			get => _fileList;
			// A change notification is raised only when the new value differs from the held one.
			// Assigning the same array instance, or null twice, raises nothing.
			set => this.RaiseAndSetIfChanged(ref _fileList, value);
		}

		/// <summary>
		/// The meter's data files; <see cref="FileList"/> keeps them.
		/// </summary>
		public override async Task<JArray> GetDataFileList() => FileList = await base.GetDataFileList();

        public static readonly int FileListPageSize;

		protected readonly ILogFile _autodownloadLog;

		private CompositeDisposable _disposables;

		private int _activatedCount;

		private FileManagerHelperBase _fmHelper;
		protected static readonly int TIMEOUT_FOR_SETTINGS_KICKOUT;

		private readonly int _cmdDelay;

		/// <summary>
		/// Failure kinds, passed together with a DownloadCause to ProvideDownloadErrorFeedback.
		/// </summary>
		private enum DownloadError { None, Tag, Length, Block, Crc }

		private void ProvideDownloadErrorFeedback(DownloadCause cause, DownloadError error)
		{
		}

        private bool _inGettingListing;

        private int _oldFileCount;

		private object _getDataFileListLock;
        private const int EXTRA_FILE_COUNT = 1500;
        private bool _isDisposed;

        private static void WriteLdBinHeader(Stream dest, long size)
		{
		}

		private void OnOutputDataReceived(object sender, DataReceivedEventArgs e)
		{
		}

		private void OnErrorDataReceived(object sender, DataReceivedEventArgs e)
		{
		}

		public override bool IsDisposed { set { } }
		protected override void Dispose(bool disposing)
		{
		}

		private async void HandleActivation(CompositeDisposable d)
		{
		}

		private void HandleMessage(string s)
		{
		}
	}
}
