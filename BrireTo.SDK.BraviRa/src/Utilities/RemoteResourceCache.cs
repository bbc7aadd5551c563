/*
 * Downloads a zipped legacy resource bundle for a version number and unpacks it into the legacy
 * directory. It then records which version each host reports and which meter type each version
 * belongs to. Both SetRemoteVersion overloads skip LTC, hold _legacyMutex and do their work
 * synchronously. Both store in UnpackingLegacy a task that has already completed with a null
 * result, whether the work succeeded or failed. The two-argument overload reads the version from
 * the host's tab header, while the three-argument overload takes it as text and skips the download
 * when _versionPathMap already has that version. Extraction goes through GetExtractTarget into a
 * directory that RecursiveDelete has emptied first.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Globalization;
using System.IO;
using BrireTo.SDK.BraviRa.Net;
using BrireTo.SDK.BraviRa.Interface;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Utilities;
using System.IO.Compression;
using GalaSoft.MvvmLight.Ioc;

namespace BrireTo.SDK.BraviRa.Utilities
{
    public partial class RemoteResourceCache : IRemoteResourceCache
    {
        private string _localVersion;
        private string _resourceRoot;
        private string _resourcePath;
        /// <summary>
        /// Maps version text to an unpacking task. Only the three-argument SetRemoteVersion reads
        /// it, and a hit there skips both download and extraction.
        /// </summary>
        private Dictionary<string, Task<string>> _versionPathMap = new Dictionary<string, Task<string>>();
        /// <summary>
        /// Per-type version thresholds, filled by the two-argument overload only after a successful
        /// extraction; null until then.
        /// </summary>
        private Dictionary<MeterType, string> _legacyThresholds;
        /// <summary>
        /// Maps a host name to the version found in the bundle or passed in, while _types maps each
        /// version to its meter type. Both are rebuilt on every extraction.
        /// </summary>
        private Dictionary<string, string> _versions = new Dictionary<string, string>();
        private Dictionary<string, MeterType> _types = new Dictionary<string, MeterType>();
        /// <summary>
        /// Serializes both SetRemoteVersion overloads, so within this instance only one download
        /// and extraction touches the legacy directory at a time.
        /// </summary>
        private object _legacyMutex = new object();
        private IStartProcess _startProcess;

        /// <summary>
        /// These setters are write-only; the explicit interface setters below forward to them.
        /// </summary>
        public string LocalVersion
        {
            set { _localVersion = value; }
        }
        public string ResourceRoot
        {
            set { _resourceRoot = value; }
        }
        public string ResourcePath
        {
            set { _resourcePath = value; }
        }

        /// <summary>
        /// PreferredConstructor tells the SimpleIoc container which constructor to call when it
        /// resolves this class.
        /// </summary>
        [PreferredConstructor]
        public RemoteResourceCache(IStartProcess startProcess)
        {
            _startProcess = startProcess;
        }

        /// <summary>
        /// Assigned only under _legacyMutex. By the time it is assigned, the task has already
        /// completed with null, on success and on failure alike.
        /// </summary>
        public Task<string> UnpackingLegacy { get; private set; }

        public void SetRemoteVersion(string hostName, MeterType type)
        {
            if(type == MeterType.LTC)
            {
                //Nothing to do. Single impl.
                return;
            }

            lock(_legacyMutex)
            {
                // New work starts only when there is no earlier task or the earlier task has
                // completed.
                if(UnpackingLegacy == null || UnpackingLegacy.IsCompleted)
                {
                    string tabHeader;
                    using (var response = _startProcess.Start<Base>(hostName).GetTabHeaderResponse()) { tabHeader = response.ResponseData; }
                    // Looks for "with-its." followed by four dot-separated runs of one to three
                    // digits. The match must be longer than that nine-character prefix to go on;
                    // otherwise UnpackingLegacy is left unchanged.
                    var m = Regex.Match(tabHeader, @"with-its\.(\d{1,3}?\.){3}\d{1,3}");

                    if (m.Success && m.Value.Length > 9)
                    {
                        Match match;
                        double version = 0;
                        // The first three digit runs are folded into one double. Formatted with
                        // the invariant culture, it names the revision folder in the download
                        // address.
                        if((match = Regex.Match(m.Value, @"(\d+)\.?(\d*)\.?(\d*)")) != null)
                        {
                            double newVersion = 0;
                            newVersion = Double.Parse(match.Groups[1].Value);
                            if (match.Groups[2].Value.Length < 2)
                            {
                                newVersion += Double.Parse(match.Groups[2].Value + ".00", CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                newVersion += Double.Parse(match.Groups[2].Value + ".00", CultureInfo.InvariantCulture) / Math.Pow(100, match.Groups[2].Value.Length);
                            }
                            if (match.Groups[3].Value.Length < 2)
                            {
                                newVersion += Double.Parse("." + match.Groups[3].Value + "0", CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                newVersion += Double.Parse("." + match.Groups[3].Value + "0", CultureInfo.InvariantCulture) / Math.Pow(100, match.Groups[3].Value.Length);
                            }
                            version = newVersion;
                        }

                        var baseAddr = "https://downloads.example/BuildFiles/PortableDirectory/rev-" + version.ToString(CultureInfo.InvariantCulture) + "/";
                        // The bundle stream is fetched through a delegate and waited on
                        // synchronously, so the caller is blocked until the stream is available. A
                        // failure surfaces from Wait and is caught below.
                        var newZip = new Func<Task<Stream>>(async () =>
                        {
                            using (var client = new HttpClient())
                            {
                                return await client.GetStreamAsync(baseAddr + "legacy/portable.zip");
                            }
                        });
                        var tcs = new TaskCompletionSource<string>();
                        try
                        {
                            var res = newZip();
                            res.Wait();
                            var stream = res.Result;

                            //Create the directory where the files will be extracted and cleared out while we're at it.
                            var legacyDir = new DirectoryInfo(PathHelpers.LegacyDir);
                            // The directory is emptied first because ExtractToFile without the
                            // overwrite flag fails when the file already exists.
                            RecursiveDelete(legacyDir);
                            legacyDir.Create();

                            // Fresh dictionaries replace the old ones, so host and type records
                            // from an earlier bundle do not carry over.
                            _versions = new Dictionary<string, string>();
                            _types = new Dictionary<string, MeterType>();

                            using (var zip = new ZipArchive(stream, ZipArchiveMode.Read))
                            {
                                foreach (var entry in zip.Entries)
                                {
                                    var file = GetExtractTarget(PathHelpers.LegacyDir, entry.FullName);
                                    // Entries that resolve outside the legacy directory are
                                    // skipped, and so are directory entries, whose Name is empty.
                                    if (file == null || string.IsNullOrEmpty(entry.Name))
                                    {
                                        continue;
                                    }
                                    file.Directory.Create();
                                    entry.ExtractToFile(file.FullName);

                                    // Only files without an extension are parsed as device
                                    // configs; other extracted files stay on disk unread.
                                    if (file.Extension != string.Empty)
                                    {
                                        continue;
                                    }
                                    var doc = new JsonObject(new JsonAccess(JsonAccess.Store.Resource, File.ReadAllText(file.FullName))
                                                                 .GetString("device_config"));
                                    doc.DetectFormat();
                                    var meterType = EnumHelpers.CoerceToEnum<MeterType>(doc.MeterType);
                                    var ver = doc.GetVersion();

                                    // Each config overwrites the host's version, so the last
                                    // config in the archive decides it; _types keeps one type per
                                    // distinct version.
                                    _versions[hostName] = ver;
                                    _types[ver] = meterType;
                                }
                            }

                            // Thresholds are set only when the download and the whole extraction
                            // finish without an exception.
                            _legacyThresholds = new Dictionary<MeterType, string>();
                            _legacyThresholds.Add(MeterType.LE, "3.31.42001");
                            _legacyThresholds.Add(MeterType.BLUE, "3.20.44002");
                            _legacyThresholds.Add(MeterType.RED, "3.15.43311");
                            _legacyThresholds.Add(MeterType.MICROLOG, "4.31.40002");
                            _legacyThresholds.Add(MeterType.STANDARD_CDR, "3.10.40723");
                            _legacyThresholds.Add(MeterType.BASIC_CDR, "3.10.40723");
                            _legacyThresholds.Add(MeterType.AWARE, "3.10.40723");
                            _legacyThresholds.Add(MeterType.MPDR, "3.10.40723");
                            _legacyThresholds.Add(MeterType.GPDR, "3.10.40723");
                            _legacyThresholds.Add(MeterType.DMCD, "3.10.40999");
                            _legacyThresholds.Add(MeterType.DIGITAL_CMS, "3.10.40999");
                            _legacyThresholds.Add(MeterType.MDR, "3.10.40999");
                            _legacyThresholds.Add(MeterType.GLOBALLOG, "3.10.40999");
                            _legacyThresholds.Add(MeterType.RECORDER, "3.10.40723");
                            _legacyThresholds.Add(MeterType.SPYDER, "3.0.0");
                            _legacyThresholds.Add(MeterType.Legacy, "2.60.00000");
                            _legacyThresholds.Add(MeterType.GLOBALPEAK, "3.10.40097");
                            tcs.SetResult(null);
                        }
                        catch (Exception)
                        {
                            // A failure still completes the task with null, so waiters resume
                            // without an exception, and the legacy directory may be left partly
                            // filled.
                            tcs.SetResult(null);
                        }
                        UnpackingLegacy = tcs.Task;
                    }
                }
            }
        }

        public void SetRemoteVersion(string hostName, MeterType type, string version)
        {
            if (type == MeterType.LTC)
            {
                //Nothing to do. Single impl.
                return;
            }

            lock (_legacyMutex)
            {
                if (UnpackingLegacy == null || UnpackingLegacy.IsCompleted)
                {
                    // Version text of nine characters or fewer is ignored, and UnpackingLegacy is
                    // not replaced.
                    if (version.Length > 9)
                    {
                        Match match;
                        double newVersion = 0;
                        if ((match = Regex.Match(version, @"(\d+)\.?(\d*)\.?(\d*)")) != null)
                        {
                            // Uses the same folding of the first three digit runs as the
                            // two-argument overload.
                            newVersion = Double.Parse(match.Groups[1].Value);
                            if (match.Groups[2].Value.Length < 2)
                            {
                                newVersion += Double.Parse(match.Groups[2].Value + ".00", CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                newVersion += Double.Parse(match.Groups[2].Value + ".00", CultureInfo.InvariantCulture) / Math.Pow(100, match.Groups[2].Value.Length);
                            }
                            if (match.Groups[3].Value.Length < 2)
                            {
                                newVersion += Double.Parse("." + match.Groups[3].Value + "0", CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                newVersion += Double.Parse("." + match.Groups[3].Value + "0", CultureInfo.InvariantCulture) / Math.Pow(100, match.Groups[3].Value.Length);
                            }
                        }

                        // Here the base address already ends in the legacy folder, so the delegate
                        // appends only the zip file name.
                        var baseAddr = "https://downloads.example/BuildFiles/PortableDirectory/rev-" + newVersion.ToString(CultureInfo.InvariantCulture) + "/legacy/";
                        //to not repeat ourselves if the version hasn't changed
                        var newZip = new Func<string, Task<Stream>>(async (string baseAddr1) =>
                        {
                            using(var client = new HttpClient())
                            {
                                return await client.GetStreamAsync(baseAddr1 + "portable.zip");
                            }
                        });
                        var tcs = new TaskCompletionSource<string>();
                        try
                        {
                            Task<string> unpacking = null;
                            //We probably already have the exact thing we want
                            if (_versionPathMap.TryGetValue(version, out unpacking) == false)
                            {
                                var res = newZip(baseAddr);
                                res.Wait();
                                var stream = res.Result;

                                //Create the directory where the files will be extracted and clear
                                //out while we're at it.
                                var legacyDir = new DirectoryInfo(PathHelpers.LegacyDir);
                                RecursiveDelete(legacyDir);
                                legacyDir.Create();

                                // Unlike the other overload, the existing dictionaries are cleared
                                // in place rather than replaced, and _legacyThresholds is left as
                                // it is.
                                _versions.Clear();
                                _types.Clear();
                                using (var zip = new ZipArchive(stream, ZipArchiveMode.Read))
                                {
                                    foreach (var entry in zip.Entries)
                                    {
                                        var file = GetExtractTarget(PathHelpers.LegacyDir, entry.FullName);
                                        if (file == null || string.IsNullOrEmpty(entry.Name))
                                        {
                                            continue;
                                        }
                                        file.Directory.Create();
                                        entry.ExtractToFile(file.FullName);

                                        if (file.Extension != string.Empty)
                                        {
                                            continue;
                                        }

                                        var doc = new JsonObject(new JsonAccess(JsonAccess.Store.Resource, File.ReadAllText(file.FullName))
                                                                                .GetString("device_config"));
                                        doc.DetectFormat();
                                        var meterType = EnumHelpers.CoerceToEnum<MeterType>(doc.MeterType);
                                        var ver = doc.GetVersion();
                                        _versions[hostName] = ver;
                                        _types[ver] = meterType;
                                    }
                                }
                            }
                            //We have a match, just update some things
                            else
                            {
                                _versions[hostName] = version;
                                _types[version] = type;
                            }
                            tcs.SetResult(null);
                        }
                        catch
                        {
                            // Failures complete the task with null, just as success does.
                            tcs.SetResult(null);
                        }
                        UnpackingLegacy = tcs.Task;
                    }
                }
            }
        }

        /// <summary>
        /// Resolves entryName under baseDir and returns null when the full path leaves it. The
        /// trailing separator stops a sibling directory from passing the prefix test. With root
        /// /data/legacy, the entry ../legacy2/a resolves to /data/legacy2/a, which starts with
        /// /data/legacy but not with /data/legacy/.
        /// </summary>
        private static FileInfo GetExtractTarget(string baseDir, string entryName)
        {
            var root = Path.GetFullPath(baseDir);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            var target = Path.GetFullPath(Path.Combine(root, entryName));
            return target.StartsWith(root, StringComparison.Ordinal) ? new FileInfo(target) : null;
        }

        /// <summary>
        /// Deletes subdirectories and files before the directory itself, because
        /// DirectoryInfo.Delete without the recursive flag needs an empty directory. A missing
        /// directory is left alone.
        /// </summary>
        private void RecursiveDelete(DirectoryInfo dir)
        {
            if (!dir.Exists)
            {
                return;
            }
            foreach (var di in dir.GetDirectories())
            {
                RecursiveDelete(di);
            }
            foreach (var file in dir.GetFiles())
            {
                file.Delete();
            }
            dir.Delete();
        }

        /// <summary>
        /// The explicit interface members only forward to the public members, so callers through
        /// either one reach the same state.
        /// </summary>
        string IRemoteResourceCache.LocalVersion
        {
            set { LocalVersion = value; }
        }

        string IRemoteResourceCache.ResourceRoot
        {
            set { ResourceRoot = value; }
        }

        string IRemoteResourceCache.ResourcePath
        {
            set { ResourcePath = value; }
        }

        Task<string> IRemoteResourceCache.UnpackingLegacy
        {
            get { return UnpackingLegacy; }
        }

        void IRemoteResourceCache.SetRemoteVersion(string hostName, MeterType type)
        {
            SetRemoteVersion(hostName, type);
        }

        void IRemoteResourceCache.SetRemoteVersion(string hostName, MeterType type, string version)
        {
            SetRemoteVersion(hostName, type, version);
        }
    }
}
