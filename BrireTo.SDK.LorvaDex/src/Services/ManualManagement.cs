/*
 * Loads the index of manual files when constructed and prunes entries whose files are gone. It
 * reads manual_index.json from the data store and deserializes it into a VersionedFileIndex; if
 * that fails, it logs the exception and falls back to an empty default index. Otherwise it checks,
 * for each ManualType in the index's Docs with a file name set, whether that file exists under
 * DocRoot. When the file is missing, it blanks the entry's file name and revision.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Utilities;
using Newtonsoft.Json;

namespace BrireTo.SDK.LorvaDex.Services
{
    public class ManualManagement
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ManualManagement(IDataStoreProvider dataStoreProvider, ILogProvider logProvider)
        {
            {
                _pathProvider = dataStoreProvider.GetPathProvider();
                _logProvider = logProvider;
                _log = _logProvider.GetLogFile("ManualLog.txt");
                _dataStore = dataStoreProvider.GetDataStore();
                StreamReader sr = null;
                var jo = new JsonObjectHelper();
                try
                {
                    sr = new StreamReader(_dataStore.OpenCompleteFile("manual_index.json"));
                    _index = jo.DeserializeJsonFromString<VersionedFileIndex>(sr.ReadToEnd());
                }
                catch (Exception ex)
                {
                    _log?.LogException(ex);
                    _index = new VersionedFileIndex
                    {
                        Epoch = 0,
                        InstRoot = "inst",
                        DocRoot = "doc",
                        FwRoot = "fw",
                        Docs = new Dictionary<ManualType, VersionedFileEntry>(),
                        Firmware = new Dictionary<FirmwareType, VersionedFileEntry>()
                    };
                    // Returning here skips the cleanup pass, though the finally block still closes
                    // the reader.
                    return;
                }
                finally
                {
                    sr?.Close();
                }
                // The deserializer can yield null, for example from a file holding only null, so
                // both the index and its Docs are checked.
                if (_index?.Docs == null)
                {
                    _log?.Log($"Nothing to delete");
                }
                else
                {
                    // Casting 0 to count-1 reaches every ManualType only when the enum's values
                    // run from 0 with no gaps; types absent from Docs are skipped.
                    for (int i = 0; i < Enum.GetValues(typeof(ManualType)).Length; ++i)
                    {
                        ManualType t = (ManualType)i;
                        if (_index.Docs.ContainsKey(t))
                        {
                            if (!string.IsNullOrEmpty(_index.Docs[t]?.FileName))
                            {
                                // With DocRoot "doc" and FileName "a.pdf", this checks
                                // Path.Combine("doc", "a.pdf"), which is doc/a.pdf where the
                                // directory separator is '/'.
                                if (!_dataStore.FileExists(Path.Combine(_index.DocRoot, _index.Docs[t].FileName)))
                                {
                                    _log.Log(
                                        $"Cleaning up for type={t} file not found={Path.Combine(_index.DocRoot, _index.Docs[t].FileName)}");
                                    // Only the in-memory index changes; the constructor does not
                                    // write it back to manual_index.json.
                                    _index.Docs[t].FileName = "";
                                    _index.Docs[t].Revision = "";
                                }
                            }
                        }
                    }
                }
            }
        }
        private readonly IDataStore _dataStore;
        private readonly ILogFile _log;
        private readonly ILogProvider _logProvider;
        private readonly IPathProvider _pathProvider;
        private VersionedFileIndex _index;
        private sealed class ManualTypeScope
        {
            public ManualType manualType;
            public Exception ex;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ManualTypeScope()
            {
            }
        }
    }
}
