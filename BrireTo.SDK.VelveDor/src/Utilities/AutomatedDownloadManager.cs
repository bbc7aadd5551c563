/*
 * Keeps one file manager view model per connection id and runs a bounded download pipeline over
 * them. Ids wait in _downloadsWaiting, move into _downloadsInProgress (stamped with their start
 * time) in StartMeterDownload, and are released by AdvanceDownloadingQueue, which then starts
 * waiting ids until three are running. A download starts only after several checks pass: the meter
 * is found, its zipped firmware yields a full or patch file, a target directory exists, the model
 * check passes, and the new firmware version has been pushed as a telemetry setting; otherwise the
 * id is released at once. Completion events await UploadAndDeleteIni and release the id, while
 * CheckDownloadQueue cancels and re-queues downloads whose last file time is over 30 minutes old.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.BraviRa.Utilities;
using BrireTo.SDK.VelveDor.Interface;
using BrireTo.SDK.VelveDor.ViewModels.FileManagement;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.VelveDor.Utilities
{
  /// <summary>
  /// AdutomatedDownloadManager monitors changes to file directories of each meter's file manager
  /// and triggers a download when a directory must be updated.
  /// 
  /// It tries not to interfere with the user interface, so it must neither change the current
  /// folder, not select a file.
  /// </summary>
  public partial class AutomatedDownloadManager : IAutomatedDownloadManager
  {
    /// <summary>
    /// Upper bound on _downloadsInProgress.Count, enforced by the while loop in
    /// AdvanceDownloadingQueue; StartMeterDownload itself does not check it.
    /// </summary>
    const int MAX_SIMULTANIOUS_DOWNLOADERS = 3;

    /// <summary>
    /// A download whose manager's LastDownloadFileTime is older than this is cancelled, closed and
    /// re-queued by CheckDownloadQueue.
    /// </summary>
    private static readonly TimeSpan s_staleDownloadThreashold = TimeSpan.FromMinutes(30);
    private readonly IPersistenceManager _options;
    public IPersistenceManager Options => _options;

    #region Constructor, backing fields, and public property

    /// <summary>
    /// Subscribes to collection changes and then replays a Reset notification through the same
    /// handler, so the handler also runs once for the source's current contents.
    /// </summary>
    public AutomatedDownloadManager(IPersistenceManager options, KnownMeterReader deviceSource,
        ILdEnvironment environment, ILogProvider logProvider)
    {
      _options = options;
      _deviceSource = deviceSource;
      _environment = environment;
      _log = logProvider.Log;
      // Integer division of the Stopwatch tick count by its frequency yields whole seconds.
      _log.WriteLine("AutomatedDownloadMgr = started at: {0} seconds after application start",
         System.Diagnostics.Stopwatch.GetTimestamp() / System.Diagnostics.Stopwatch.Frequency);

      _deviceSource.CollectionChanged += Connections_CollectionChanged;
      Connections_CollectionChanged(_deviceSource, new System.Collections.Specialized.NotifyCollectionChangedEventArgs(
         System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
      _log.WriteLine("AutomatedDownloadMgr = connections init complete at: {0} seconds after application start",
         System.Diagnostics.Stopwatch.GetTimestamp() / System.Diagnostics.Stopwatch.Frequency);
    }

    /// <summary>
    /// Keyed by ConnectionId; Add and Remove keep each stored manager's event subscriptions in step
    /// with its presence here.
    /// </summary>
    Dictionary<int, IFileManagerViewModel> _fileManagers = new Dictionary<int, IFileManagerViewModel>();

    /// <summary>
    /// Unsubscribes both handlers before dropping the entry, so a removed manager no longer calls
    /// back into this class; unknown ids are ignored.
    /// </summary>
    private void Remove(Dictionary<int, IFileManagerViewModel> collection, int id)
    {
      if (!collection.ContainsKey(id)) return;
      var manager = collection[id];
      manager.FileCountChanged -= FileManager_FileCountChanged;
      manager.DownloadsComplete -= FileManager_DownloadsComplete;
      collection.Remove(id);
    }

    
    /// <summary>
    /// Ids waiting to start, consumed in FIFO order by AdvanceDownloadingQueue.
    /// </summary>
    readonly Queue<int> _downloadsWaiting = new Queue<int>();
    /// <summary>
    /// Ids currently downloading, mapped to the time StartMeterDownload took them; its Count is
    /// what the concurrency limit compares against.
    /// </summary>
    readonly Dictionary<int, DateTime> _downloadsInProgress = new Dictionary<int, DateTime>();
    /// <summary>
    /// Last time each connection's file count changed, written by FileManager_FileCountChanged.
    /// </summary>
    readonly Dictionary<int, DateTime> _lastChanged = new Dictionary<int, DateTime>();

    readonly TimeSpan _settlingTime = TimeSpan.FromSeconds(30);
    readonly KnownMeterReader _deviceSource;
    readonly ILdEnvironment _environment;
    readonly ILogFile _log;

    /// <summary>
    /// Set by Pause and cleared by Resume; while true, CheckDownloadQueue returns at once.
    /// </summary>
    private bool _paused;

    #endregion Constructor, backing fields, and public property

    #region Methods

    /// <summary>
    /// viewModel must be non-null despite its default, since its ConnectionId is read first. A new
    /// manager is queued when its last refresh is older than the configured days or it has no
    /// folders; e.g. with DownloadFileRefreshDays = 7, a refresh eight days ago queues it.
    /// </summary>
    private void Add(Dictionary<int, IFileManagerViewModel> collection, IHasFiles viewModel = null)
    {
      int id = viewModel.ConnectionId;
      if (collection.ContainsKey(id)) return;

      var manager = new FileManagerViewModel(_options.Provider, viewModel)
      {
        ConnectionDescriptor = viewModel
      };

      collection.Add(id, manager);

      manager.DownloadsComplete += FileManager_DownloadsComplete;
      manager.FileCountChanged += FileManager_FileCountChanged;

      if (DateTime.Now - manager.LastRefresh > TimeSpan.FromDays(_options.DownloadFileRefreshDays)
          || manager.FolderDict.Count == 0)
      {
        QueueManagerForDownload(viewModel);
      }
    }

    /// <summary>
    /// e carries the connection id. The async lambda is started without being awaited, and its
    /// finally block releases the id and starts the next waiting download even when the upload
    /// throws or the id is no longer tracked.
    /// </summary>
    private void FileManager_DownloadsComplete(object sender, int e)
    {
      var manager = sender as IFileManagerViewModel;
      Func<Task> complete = async () =>
      {
        try
        {
          var descriptor = manager.ConnectionDescriptor;
          if (descriptor == null) return;
          // Ids removed via Remove after the download began skip the upload.
          if (!_fileManagers.ContainsKey(e)) return;

          await UploadAndDeleteIni(e, manager);

          if (_log != null)
          {
            _log.WriteLine("Automated Download: Complete for {0}", manager.ConnectionDescriptor.ConnectionKey);
          }
        }
        finally
        {
          AdvanceDownloadingQueue(e, false);
        }
      };
      complete();
    }

    /// <summary>
    /// Runs after every queue advance. Example: a last file 31 minutes old exceeds the 30-minute
    /// threshold, so the manager is cancelled and closed, and its id is re-queued through
    /// AdvanceDownloadingQueue with reEnqueue true.
    /// </summary>
    private void CheckDownloadQueue()
    {
      if (_paused) return;

      var now = DateTime.Now;
      // The keys are copied because AdvanceDownloadingQueue removes entries from
      // _downloadsInProgress inside this loop.
      var inProgress = new List<int>(_downloadsInProgress.Keys);
      foreach (var id in inProgress)
      {
        var fileMgr = _fileManagers[id];
        // With no last file time, the comparison uses now, so the download is not treated as
        // stale.
        if (now - (fileMgr?.LastDownloadFileTime ?? now) > s_staleDownloadThreashold)
        {
          fileMgr.Cancel();

          var manager = fileMgr as FileManagerViewModel;
          manager.CloseCommand.ExecuteAsync();

          AdvanceDownloadingQueue(id, true);
        }
      }
      // Called with id 0 only to start waiting ids when nothing is running; the removal of id 0
      // has no effect unless a connection uses that id.
      if (_downloadsInProgress.Count == 0 && _downloadsWaiting.Count != 0)
      {
        AdvanceDownloadingQueue(0, false);
      }
    }
    
    /// <summary>
    /// Repeated changes for the same id overwrite the earlier time.
    /// </summary>
    private void FileManager_FileCountChanged(object sender, EventArgs e)
    {
      var fileManagerVM = sender as IFileManagerViewModel;
      var id = fileManagerVM.ConnectionDescriptor.ConnectionId;

      _lastChanged[id] = DateTime.Now;
    }

    #region Download queue

    /// <summary>
    /// Stop downloading
    /// </summary>
    /// <param name="connection"></param>
    public void StopMonitoring(IHasFiles connection)
    {
      _log.WriteLine("Automated Download: StopMonitoring - {0}", connection?.ConnectionKey);
      if (connection == null)
      {
        return;
      }

      // Only a connection in progress is affected: its entry is removed, a "Downloading..." status
      // is reset to an idle text chosen by IsDirUp2Date and IsActive, and the queue advances into
      // the freed slot. An id still in _downloadsWaiting stays queued.
      var id = connection.ConnectionId;
      if (_downloadsInProgress.ContainsKey(id))
      {
        _downloadsInProgress.Remove(id);
        var fmvm = _fileManagers[id] as FileManagerViewModel;
        if (fmvm.Status == "Downloading...")
        {
          fmvm.Status = fmvm.IsDirUp2Date ? ": Idle - To Date" : (fmvm.IsActive ? "Idle" : "Inactive");
        }

        AdvanceDownloadingQueue(connection.ConnectionId, false);
      }
    }

    #region Public Methods for Pause/Resume processing
    /// <summary>
    /// This function will clear the queue and prepare to resume
    /// downloads.
    /// </summary>
    public void Pause()
    {
      // Running downloads are forgotten, not cancelled; their later completion calls
      // AdvanceDownloadingQueue, which then finds nothing to remove and nothing waiting.
      _paused = true;
      _downloadsWaiting.Clear();
      _downloadsInProgress.Clear();
    }

    /// <summary>
    /// This function will refill the queue with meters needing download
    /// </summary>
    public void Resume()
    {
      _paused = false;

      // The disposable from dev_suspend_notifications is held across the loop and disposed once it
      // ends.
      using (_deviceSource.dev_suspend_notifications())
      {
        foreach (var connection in _deviceSource)
        {
          QueueManagerForDownload(connection);
        }
      }
      // Starts up to MAX_SIMULTANIOUS_DOWNLOADERS of the re-queued ids.
      AdvanceDownloadingQueue(0, false);
    }
    #endregion
    #endregion

    /// <summary>
    /// This function determines if a firmware update exists and, if it is outdated on the meter,
    /// starts its download (the id has already been taken off the waiting queue)
    /// </summary>
    /// <param name="id">The id of the device to process</param>
    private void StartMeterDownload(int id)
    {
      // The id is marked in progress synchronously, before any await, so the count check in
      // AdvanceDownloadingQueue sees the slot as taken.
      var fileManager = _fileManagers[id];

      if (!_downloadsInProgress.ContainsKey(id))
        _downloadsInProgress.Add(id, DateTime.Now);

      // Every path that does not reach DownloadIni831C releases the id here; once the download
      // starts, release is left to FileManager_DownloadsComplete or CheckDownloadQueue.
      Func<Task> enqueue = async () =>
      {
        var meter = await _deviceSource.FindByMacAddressAsync(fileManager.ConnectionDescriptor.SerialNumberHex);

        var proceed = false;
        if (meter != null)
        {
          var utility = new M831CZippedFirmwareUtility(meter);
          var extracted = await utility.ExtractZippedFirmware(_environment.LocalDataFolder);

          var hasFile = extracted.FullUpdateFile?.File != null || extracted.PatchFile?.File != null;

          if (hasFile)
          {
            DateTime updateDate = DateTime.Now;

            // An UpdateDate from the first data path replaces the current time as the date
            // FindTargetDirectory works from; with no entry or a null date, now is used.
            var paths = await _deviceSource.QueryAsync<MeterDataPaths>("winusbserial", fileManager.ConnectionDescriptor.SerialNumberHex);

            if (paths.Count() != 0)
            {
              var meterData = paths.First();
              updateDate = meterData.UpdateDate ?? updateDate;
            }

            var target = M831CZippedFirmwareUtility.FindTargetDirectory(fileManager, updateDate);
            if (target != null)
            {
              // Proceeds only for a DevModel that parses as a byte below 65; e.g. "12" passes,
              // while "831-B" and "300" fail the parse.
              proceed = byte.TryParse(fileManager.ConnectionDescriptor.DevModel, out byte devModel);
              proceed = proceed && fileManager.ConnectionDescriptor.DevModel != "831-B" && devModel < 65;

              if (proceed)
              {
                try
                {
                  // Writes the extracted version into item "0" of the last settings entry and
                  // enqueues the whole object; a false enqueue result or any exception while
                  // parsing or editing stops the download.
                  JObject telemetryObject = JObject.Parse(await fileManager.ConnectionDescriptor.TelemetryOperations.PushGetConfigRequestAsync());
                  Log.LDDebug(telemetryObject.ToString());

                  // Set telemetry
                  var telemetryArray = telemetryObject["settings"].Value<JArray>();
                  telemetryArray[telemetryArray.Count - 1]["items"]["0"] = extracted.Version;
                  JToken newFwVerToken = telemetryArray[telemetryArray.Count - 1]["items"]["0"];

                  Log.LDDebug(newFwVerToken.ToString());
                  proceed = proceed && await fileManager.ConnectionDescriptor.TelemetryOperations.EnqueueSetConfigRequestAsync(telemetryObject);
                  Log.LDDebug("Enqueued Meter For Download");
                }
                catch (Exception ex)
                {
                  BrireTo.SDK.LorvaDex.Utilities.Log.Error("Push Telemetry Failed", ex);
                  proceed = false;
                }
              }
            }
          }
        }

        if (proceed)
        {
          var downloadsCTS = new CancellationTokenSource();

          await fileManager.DownloadIni831C(downloadsCTS.Token);
        }
        else
        {
          AdvanceDownloadingQueue(id, false);
        }
      };
      // Wraps enqueue so any exception is logged and the id released instead of staying in
      // progress; run is not awaited, so StartMeterDownload returns before the meter lookup.
      Func<Task> run = async () =>
      {
        try
        {
          await enqueue();
        }
        catch (Exception ex)
        {
          BrireTo.SDK.LorvaDex.Utilities.Log.Error("Automated Download Failed", ex);
          AdvanceDownloadingQueue(id, false);
        }
      };
      run();
    }

    /// <summary>
    /// This function takes the device out of progress and prepares
    /// to process the next meter for download
    /// </summary>
    /// <param name="id">The id of the device being processed</param>
    /// <param name="reEnqueue">Whether the device is to be queued again</param>
    private void AdvanceDownloadingQueue(int id, bool reEnqueue)
    {
      // Take the id out of progress.
      _downloadsInProgress.Remove(id);

      // Check if there is more to be downloaded, if so, prepare for download
      if (_downloadsWaiting.Count != 0)
      {
        // One waiting id starts here before the limit is consulted; e.g. with three in progress
        // and one released, two remain and this start brings the count back to three.
        StartMeterDownload(_downloadsWaiting.Dequeue());
      }

      // When other ids were waiting, the released id goes behind the one just started, so a stale
      // download does not retake its own slot first.
      if (reEnqueue && _fileManagers.TryGetValue(id, out var fileManager))
        QueueManagerForDownload(fileManager.ConnectionDescriptor);

      // Fills free slots; e.g. with one in progress and four waiting, two more start and two stay
      // queued.
      while (_downloadsWaiting.Count != 0 && _downloadsInProgress.Count < MAX_SIMULTANIOUS_DOWNLOADERS)
      {
        StartMeterDownload(_downloadsWaiting.Dequeue());
      }

      // CheckDownloadQueue can call back into this method, so stale downloads it finds advance the
      // queue recursively.
      CheckDownloadQueue();
    }

    #endregion
  }
}
