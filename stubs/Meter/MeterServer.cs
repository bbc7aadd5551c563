// Stand-in for a sound level meter on the network: an HTTP server on 127.0.0.1 that answers the
// requests the app sends to a meter, each from the meter's state (identity from its arguments, run
// state, the files in its folder, its settings kept in settings.json there).
//
// The requests, and where in the app each is sent from (the one list of them):
//   GET  /status                              001 DeviceInfoQueryService.GetMeterType: a JSON body
//                                             the app classifies by substring ("200": an LDApp meter)
//   GET  /query?command=build                 001 DeviceInfoQueryService.GetBuildInfo
//   GET  /query?command=State                 001 DeviceInfoQueryService.GetProperty/GetState
//        both {"status":200,"command":...,"data":"<JSON text>"}, the data keyed by 001
//        MeterStatusKeys (serial number, MAC addresses, address, port, nickname, ...)
//   GET  /sdk/<function>?<arguments>          008 MeterModelBase (CallSdkAsync, CommConstants.SDK_CALL),
//                                             the reply the JSON itself:
//        GetStatus?type=                      RefreshStatus: serial_number, model, fw_version,
//                                             battery, run_flags, error_flags, file_count, ...
//        GetDeviceInfo                        DeviceLookUp: the identity
//        GetProperties?set= / GetAllProperties  ReadPropertiesAsync / ReadAllPropertiesAsync:
//                                             system properties, and {system, measurement}
//        Run, Pause, Stop                     RunAsync, PauseAsync, StopAsync: the new status; a
//                                             stop after a run writes the run's data file
//        ChangeMeterState?option=&state=      ChangeMeterState: the meter goes to the run state option
//                                             asks for (010 RunState: Stop stops, else it runs)
//        GetDataFileList                      GetDataFileList: [{id, name, type, size, date, model}]
//        DeleteFile?file=&type=&storage=      DeleteFile: removes the file
//        DeleteAllFiles                       DeleteAllFiles: removes every data file
//        StartUpload?file=&type=&size=&flags=&crc=, POST UploadBinaryData?length=&sequence=&resend=,
//        EndUpload?cause=                     StartUploadAsync, UploadBinaryDataAsync, EndUploadAsync:
//                                             the blocks, in sequence, checked against the size and
//                                             CRC-32 StartUpload gave; an update image (type Firmware,
//                                             Options, IntEt, DfuMode: 005 UpdateManager.Update) waits
//                                             for its update, any other file is written to the folder
//        CheckUpdateStatusFlags               CheckUpdateStatusFlagsAsync: the types of the waiting
//                                             updates, as one JSON text ("Firmware,Options")
//        StartUpdate?type=, GetUpdateStatus?type=, FinishUpdate
//                                             StartUpdateAsync, GetUpdateStatusAsync, FinishUpdateAsync:
//                                             the update runs through its stages (Verifying, Writing,
//                                             Restarting) to Done, or Failed when the image's check
//                                             fails; {type, stage, percent, message, version}. An image
//                                             ends with the CRC-32 of the bytes before it (4 bytes, little
//                                             endian) and its first line holds its version, which the
//                                             meter reports once FinishUpdate ends a Done update
//   GET  /files/file/<name>?offset=&size=[&type=&storage=]
//                                             008 GetFileCommand (SpartanCommAdapter.GetFile) and
//                                             MeterModelBase.StartFileDownload: the file's bytes
//   GET  /files/file?index=&offset=&size=     008 MeterModelBase.StreamDownload: the same by list index
//   GET  /files/device_file_request/<file>    010 ConnectionExtensions.GetToStreamAsync: the next
//                                             512 bytes as {"position":<bytes sent>,"0":"<base64>"},
//                                             then {"position":0} at the end
//        ("files/" is what 001 TcpMeterConnection puts before every device-file request)
//   POST /device_file_upload/<type>/<name>    010 ConnectionExtensions.PutFileAsync: multipart
//                                             (boundary NextPartOrBust), the octet-stream part
//                                             written as the file
//   GET  /settings, /settings/rw              008 CommConstants.GET_SETTINGS(_RW), SpartanCommAdapter
//                                             and M730MeterModel.Synchronize (M730, Mx21)
//   POST /settings/set                        008 SetSettingsCommand (SpartanCommAdapter.PostSettings):
//                                             the writable settings posted are kept
//   GET  /settings/set?variable=<command>     005 SpartanMeterViewModelBase.SetVariable (PushSpartanSettings):
//                                             "<yyyyMMdd-HHmmss>V<name>-<value>" keeps a writable
//                                             setting; RESET_VARIABLE_FILE finds nothing pending
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using BrireTo.SDK.BraviRa.Utilities;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.ObviRa;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Meter
{
    public sealed class MeterServer : IDisposable
    {
        private const string SettingsFile = "settings.json";
        private const int DeviceFileBlock = 512;
        private const uint RunFlagRunning = 0x1;
        private const uint RunFlagWaiting = 0x2;
        private const double UpdateStageSeconds = 1;

        private readonly object _sync = new object();
        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, long> _deviceFileCursors = new Dictionary<string, long>(StringComparer.Ordinal);
        private bool _running;
        private bool _paused;
        private DateTime _startUtc;
        private DateTime _runningSinceUtc;
        private TimeSpan _runTime;
        private string _uploadName;
        private MemoryStream _upload;
        private int _uploadSequence;
        private string _uploadType;
        private long _uploadSize;
        private uint _uploadCrc;
        private readonly Dictionary<string, byte[]> _waitingUpdates = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        private string _updateType;
        private DateTime _updateStartUtc;

        private readonly SecureFront _secure;

        /// <summary>
        /// A secure meter talks TLS on its port (SecureFront), its HTTP server on a port of its own.
        /// </summary>
        public MeterServer(int port, string serial, string model, string name, string folder, float level = 65, string firmware = "2.0.0", bool secure = false)
        {
            Port = port;
            Serial = serial;
            Model = model;
            Name = name;
            Folder = Path.GetFullPath(folder);
            Level = level;
            Firmware = firmware;
            Directory.CreateDirectory(Folder);
            int httpPort = secure ? SecureFront.FreePort() : port;
            _secure = secure ? new SecureFront(port, httpPort, serial) : null;
            _listener.Prefixes.Add($"http://127.0.0.1:{httpPort}/");
        }

        public int Port { get; }
        public string Serial { get; }
        public string Model { get; }
        public string Name { get; }
        public string Folder { get; }
        public float Level { get; }
        public string Firmware { get; private set; }
        public X509Certificate2 Certificate => _secure?.Certificate;

        /// <summary>
        /// Seconds of sound a run records into its file (none at 0).
        /// </summary>
        public double SoundSeconds { get; set; }

        private bool IsSpartan => !MeasurementFile.IsSlm(Model) && !MeasurementFile.IsHvm(Model);

        public void Start()
        {
            _listener.Start();
            _secure?.Start();
            Task.Run(ListenAsync);
        }

        public void Dispose()
        {
            _secure?.Dispose();
            if (_listener.IsListening)
            {
                _listener.Stop();
            }
            _listener.Close();
        }

        private async Task ListenAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception ex) when (ex is HttpListenerException || ex is ObjectDisposedException || ex is InvalidOperationException)
                {
                    return;
                }
                _ = Task.Run(() => Serve(context));
            }
        }

        private void Serve(HttpListenerContext context)
        {
            var reply = context.Response;
            try
            {
                byte[] body = ReadBody(context.Request);
                var (status, type, bytes) = Answer(context.Request, body);
                reply.StatusCode = status;
                reply.ContentType = type;
                reply.ContentLength64 = bytes.Length;
                reply.OutputStream.Write(bytes, 0, bytes.Length);
            }
            catch (Exception ex)
            {
                try
                {
                    reply.StatusCode = 500;
                    byte[] bytes = Encoding.UTF8.GetBytes(new JObject { ["error"] = ex.Message }.ToString(Formatting.None));
                    reply.OutputStream.Write(bytes, 0, bytes.Length);
                }
                catch (Exception)
                {
                    // the client went away
                }
            }
            finally
            {
                reply.Close();
            }
        }

        private static byte[] ReadBody(HttpListenerRequest request)
        {
            if (!request.HasEntityBody)
            {
                return null;
            }
            using (var copy = new MemoryStream())
            {
                request.InputStream.CopyTo(copy);
                return copy.ToArray();
            }
        }

        private (int, string, byte[]) Answer(HttpListenerRequest request, byte[] body) =>
            Answer(request.Url, body, request.ContentType);

        /// <summary>
        /// The answer to a request, however it came (over HTTP, or as a Bluetooth text command).
        /// </summary>
        internal (int, string, byte[]) Answer(Uri url, byte[] body, string contentType)
        {
            string[] path = url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
            var args = System.Web.HttpUtility.ParseQueryString(url.Query);
            lock (_sync)
            {
                switch (path[0])
                {
                    case "status" when path.Length == 1:
                        return Json(new JObject { ["status"] = 200, ["run_flags"] = RunFlags });
                    case "query" when path.Length == 1:
                        return Query(args["command"]);
                    case CommConstants.SDK_CALL when path.Length == 2:
                        return Sdk(path[1], args, body);
                    case "files" when path.Length >= 2 && path[1] == CommConstants.GET_FILE:
                        return FileBytes(path.Length > 2 ? string.Join("/", path.Skip(2)) : null, args);
                    case "files" when path.Length > 2 && path[1] == "device_file_request":
                        return DeviceFile(string.Join("/", path.Skip(2)));
                    case "device_file_upload" when path.Length == 3 && body != null:
                        return Upload(path[2], body, contentType);
                    case CommConstants.GET_SETTINGS when IsSpartan:
                        return Settings(string.Join("/", path), body, args["variable"]);
                }
            }
            return Refuse(404, $"No such request: {url.PathAndQuery}");
        }

        #region identity and state

        private uint RunFlags => _running ? RunFlagRunning : _paused ? RunFlagWaiting : 0;

        private string RunState => _running ? "Running" : _paused ? "Paused" : "Stop";

        private JObject Identity()
        {
            uint number = (uint)Serial.Aggregate(17, (hash, c) => unchecked(hash * 31 + c));
            string mac = string.Join(":", BitConverter.GetBytes(number).Reverse().Select(b => b.ToString("X2")));
            return new JObject
            {
                [MeterStatusKeys.SerialNumber] = Serial,
                [MeterStatusKeys.MacAddress] = "02:00:" + mac,
                [MeterStatusKeys.LeftMacAddress] = "06:00:" + mac,
                [MeterStatusKeys.IpAddress] = "127.0.0.1",
                [MeterStatusKeys.Port] = Port,
                [MeterStatusKeys.Nickname] = Nickname,
                [MeterStatusKeys.HasUserField] = false
            };
        }

        private string Nickname => IsSpartan ? (string)ReadSettings()["Nickname"] ?? Name : Name;

        private (int, string, byte[]) Query(string command)
        {
            JObject data = Identity();
            switch (command)
            {
                case "build":
                    data[MeterStatusKeys.Model] = Model;
                    data["FIRMWARE_VERSION"] = Firmware;
                    break;
                case "State":
                    data["RUN_STATE"] = RunState;
                    data["FILE_COUNT"] = DataFiles().Count;
                    break;
                default:
                    return Json(new JObject { ["status"] = 501, ["command"] = command });
            }
            return Json(new JObject { ["status"] = 200, ["command"] = command, ["data"] = data.ToString(Formatting.None) });
        }

        private JObject Status()
        {
            var status = new JObject
            {
                ["serial_number"] = Serial,
                ["model"] = Model,
                ["fw_version"] = Firmware,
                ["battery"] = 100, // the stand-in has no battery to run down
                ["run_flags"] = RunFlags,
                ["error_flags"] = 0,
                ["file_count"] = DataFiles().Count,
                ["run_state"] = RunState
            };
            if (_running || _paused)
            {
                status["start_time"] = _startUtc.ToString("o", CultureInfo.InvariantCulture);
                status["run_time"] = (uint)CurrentRunTime().TotalSeconds;
            }
            return status;
        }

        private TimeSpan CurrentRunTime() => _running ? _runTime + (DateTime.UtcNow - _runningSinceUtc) : _runTime;

        #endregion

        #region sdk functions

        private (int, string, byte[]) Sdk(string function, System.Collections.Specialized.NameValueCollection args, byte[] body)
        {
            switch (function)
            {
                case "GetStatus":
                    return Json(Status());
                case "GetDeviceInfo":
                case "GetProperties":
                    return Json(SystemProperties());
                case "GetAllProperties":
                    return Json(new JObject { ["system"] = SystemProperties(), ["measurement"] = IsSpartan ? ReadSettings() : new JObject() });
                case "Run":
                    return Run();
                case "Pause":
                    return Pause();
                case "Stop":
                    return Stop();
                case "ChangeMeterState":
                    return int.Parse(args["option"]) == (int)BrireTo.SDK.LorvaDex.Core.RunState.Stop ? Stop() : Run();
                case "GetDataFileList":
                    return Json(new JArray(DataFiles().Select((file, i) => FileEntry(file, i))));
                case "DeleteFile":
                    string victim = DataFile(args["file"]);
                    if (victim == null)
                    {
                        return Refuse(404, $"No file \"{args["file"]}\".");
                    }
                    File.Delete(victim);
                    return Json(new JObject { ["file"] = args["file"], ["file_count"] = DataFiles().Count });
                case "DeleteAllFiles":
                    foreach (string file in DataFiles())
                    {
                        File.Delete(file);
                    }
                    return Json(new JObject { ["file_count"] = 0 });
                case "StartUpload":
                    string name = Path.GetFileName(args["file"] ?? string.Empty);
                    if (name.Length == 0 || name == SettingsFile)
                    {
                        return Refuse(400, "StartUpload needs a file name.");
                    }
                    _uploadName = name;
                    _upload = new MemoryStream();
                    _uploadSequence = 0;
                    _uploadType = args["type"];
                    _uploadSize = long.TryParse(args["size"], out long size) ? size : -1;
                    _uploadCrc = uint.TryParse(args["crc"], out uint crc) ? crc : 0;
                    return Json(new JObject { ["file"] = name, ["sequence"] = _uploadSequence });
                case "UploadBinaryData":
                    if (_upload == null || body == null)
                    {
                        return Refuse(400, "No upload was started, or the block is missing.");
                    }
                    if (int.TryParse(args["sequence"], out int sequence) && sequence != _uploadSequence)
                    {
                        return Refuse(409, $"Block {sequence} came where block {_uploadSequence} was due.");
                    }
                    _upload.Write(body, 0, body.Length);
                    _uploadSequence++;
                    return Json(new JObject { ["received"] = _upload.Length, ["sequence"] = _uploadSequence });
                case "EndUpload":
                    if (_upload == null)
                    {
                        return Refuse(400, "No upload was started.");
                    }
                    byte[] uploaded = _upload.ToArray();
                    _upload = null;
                    if (args["cause"] != "done")
                    {
                        return Json(new JObject { ["file"] = _uploadName, ["cause"] = args["cause"] });
                    }
                    if (uploaded.Length != _uploadSize || System.IO.Hashing.Crc32.HashToUInt32(uploaded) != _uploadCrc)
                    {
                        return Refuse(400, $"{_uploadName}: {uploaded.Length} bytes arrived, with another size or CRC than StartUpload gave.");
                    }
                    if (Enum.TryParse(_uploadType, true, out UpdateType _))
                    {
                        _waitingUpdates[_uploadType] = uploaded;
                    }
                    else
                    {
                        File.WriteAllBytes(Path.Combine(Folder, _uploadName), uploaded);
                    }
                    return Json(new JObject { ["file"] = _uploadName, ["size"] = uploaded.Length });
                case "CheckUpdateStatusFlags":
                    return Json(new JValue(string.Join(",", _waitingUpdates.Keys)));
                case "StartUpdate":
                    if (args["type"] == null || !_waitingUpdates.ContainsKey(args["type"]))
                    {
                        return Refuse(409, $"No {args["type"]} update is waiting.");
                    }
                    _updateType = args["type"];
                    _updateStartUtc = DateTime.UtcNow;
                    return Json(UpdateStatus());
                case "GetUpdateStatus":
                    return _updateType != null && string.Equals(args["type"], _updateType, StringComparison.OrdinalIgnoreCase)
                        ? Json(UpdateStatus())
                        : Refuse(409, $"No {args["type"]} update runs.");
                case "FinishUpdate":
                    if (_updateType == null)
                    {
                        return Refuse(409, "No update runs.");
                    }
                    JObject finished = UpdateStatus();
                    if ((string)finished["stage"] != "Done" && (string)finished["stage"] != "Failed")
                    {
                        return Refuse(409, "The update is not over.");
                    }
                    _waitingUpdates.Remove(_updateType);
                    _updateType = null;
                    if ((string)finished["stage"] == "Failed")
                    {
                        return Refuse(409, (string)finished["message"]);
                    }
                    if (finished["version"] != null)
                    {
                        Firmware = (string)finished["version"];
                    }
                    return Json(Status());
                default:
                    return Refuse(404, $"The meter has no function \"{function}\".");
            }
        }

        /// <summary>
        /// Where the running update stands, from the time since it started: the image is verified
        /// (its CRC-32 trailer and a version on its first line), written, and the meter restarts.
        /// </summary>
        private JObject UpdateStatus()
        {
            byte[] image = _waitingUpdates[_updateType];
            double seconds = (DateTime.UtcNow - _updateStartUtc).TotalSeconds;
            var status = new JObject { ["type"] = _updateType };
            string version = ImageVersion(image);
            if (seconds >= UpdateStageSeconds && (version == null || !ImageCrcHolds(image)))
            {
                status["stage"] = "Failed";
                status["percent"] = 100;
                status["message"] = version == null ? "The image names no version." : "The image fails its CRC check.";
                return status;
            }
            string[] stages = { "Verifying", "Writing", "Restarting" };
            int stage = (int)(seconds / UpdateStageSeconds);
            status["stage"] = stage < stages.Length ? stages[stage] : "Done";
            status["percent"] = Math.Min(100, (int)(100 * seconds / (stages.Length * UpdateStageSeconds)));
            if (stage >= stages.Length)
            {
                status["version"] = version;
            }
            return status;
        }

        private static bool ImageCrcHolds(byte[] image) =>
            image.Length > 4 && System.IO.Hashing.Crc32.HashToUInt32(image.AsSpan(0, image.Length - 4)) == BitConverter.ToUInt32(image, image.Length - 4);

        private static string ImageVersion(byte[] image)
        {
            string first = Encoding.ASCII.GetString(image, 0, Math.Min(image.Length, 64)).Split('\n')[0];
            var match = System.Text.RegularExpressions.Regex.Match(first, @"\d+(\.\d+)+");
            return match.Success ? match.Value : null;
        }

        private JObject SystemProperties() => new JObject
        {
            ["serial_number"] = Serial,
            ["model"] = Model,
            ["fw_version"] = Firmware,
            ["name"] = Nickname
        };

        private (int, string, byte[]) Run()
        {
            if (!_running)
            {
                if (!_paused)
                {
                    // A run starts on a whole second, as the file keeps whole seconds.
                    DateTime now = DateTime.UtcNow;
                    _startUtc = now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond));
                    _runTime = TimeSpan.Zero;
                    _runningSinceUtc = _startUtc;
                }
                else
                    _runningSinceUtc = DateTime.UtcNow;
                _running = true;
                _paused = false;
            }
            return Json(Status());
        }

        private (int, string, byte[]) Pause()
        {
            if (_running)
            {
                _runTime = CurrentRunTime();
                _running = false;
                _paused = true;
            }
            return Json(Status());
        }

        /// <summary>
        /// Ends the run and writes its data file; the status names the file.
        /// </summary>
        private (int, string, byte[]) Stop()
        {
            string written = null;
            if (_running || _paused)
            {
                DateTime stopUtc = DateTime.UtcNow;
                uint runSeconds = (uint)CurrentRunTime().TotalSeconds;
                _running = false;
                _paused = false;
                written = NextFileName();
                JObject settings = IsSpartan ? ReadSettings() : new JObject();
                MeasurementFile.Write(Path.Combine(Folder, written), Model, Serial, Firmware, _startUtc, stopUtc, runSeconds, Level,
                    (int?)settings["ExchangeRate"] ?? 3, (float?)settings["Threshold"] ?? 80, (float?)settings["Criterion"] ?? 85, SoundSeconds);
            }
            JObject status = Status();
            status["file"] = written;
            return Json(status);
        }

        private string NextFileName()
        {
            string extension = MeasurementFile.IsSlm(Model) ? ".ldbin" : ".bin";
            for (int n = 1; ; n++)
            {
                string name = $"{Serial}_{n:D4}{extension}";
                if (!File.Exists(Path.Combine(Folder, name)))
                {
                    return name;
                }
            }
        }

        #endregion

        #region files

        /// <summary>
        /// The meter's data files: every file of its folder but the settings, by name.
        /// </summary>
        internal List<string> DataFiles() => Directory.GetFiles(Folder)
            .Where(f => Path.GetFileName(f) != SettingsFile)
            .OrderBy(f => f, StringComparer.Ordinal)
            .ToList();

        internal string DataFile(string name)
        {
            name = Path.GetFileName(name ?? string.Empty);
            return DataFiles().FirstOrDefault(f => Path.GetFileName(f) == name);
        }

        private JObject FileEntry(string file, int index)
        {
            var info = new FileInfo(file);
            return new JObject
            {
                ["id"] = index,
                ["name"] = info.Name,
                ["type"] = info.Extension.TrimStart('.').ToUpperInvariant(),
                ["size"] = info.Length,
                ["date"] = info.LastWriteTimeUtc,
                ["model"] = Model
            };
        }

        private (int, string, byte[]) FileBytes(string name, System.Collections.Specialized.NameValueCollection args)
        {
            string file = name != null
                ? DataFile(name)
                : int.TryParse(args["index"], out int index) && index >= 0 && index < DataFiles().Count ? DataFiles()[index] : null;
            if (file == null)
            {
                return Refuse(404, $"No file \"{name ?? args["index"]}\".");
            }
            if (!long.TryParse(args["offset"], out long offset) || !int.TryParse(args["size"], out int size) || offset < 0 || size <= 0)
            {
                return Refuse(400, "A file is read by offset and size.");
            }
            return (200, "application/octet-stream", Read(file, offset, size));
        }

        private static byte[] Read(string file, long offset, int size)
        {
            using (var stream = File.OpenRead(file))
            {
                if (offset >= stream.Length)
                {
                    return Array.Empty<byte>();
                }
                stream.Position = offset;
                byte[] block = new byte[Math.Min(size, stream.Length - offset)];
                int read = 0;
                while (read < block.Length)
                {
                    read += stream.Read(block, read, block.Length - read);
                }
                return block;
            }
        }

        /// <summary>
        /// The next block of the file for the same request again and again: the bytes sent so far
        /// as the position, 0 once the whole file was sent (which starts it over).
        /// </summary>
        private (int, string, byte[]) DeviceFile(string name)
        {
            string file = DataFile(name);
            if (file == null)
            {
                return Refuse(404, $"No file \"{name}\".");
            }
            _deviceFileCursors.TryGetValue(file, out long cursor);
            byte[] block = Read(file, cursor, DeviceFileBlock);
            if (block.Length == 0)
            {
                _deviceFileCursors.Remove(file);
                return Json(new JObject { ["position"] = 0 });
            }
            _deviceFileCursors[file] = cursor + block.Length;
            return Json(new JObject { ["position"] = cursor + block.Length, ["0"] = Convert.ToBase64String(block) });
        }

        /// <summary>
        /// Writes the octet-stream part of a multipart upload as the file.
        /// </summary>
        private (int, string, byte[]) Upload(string name, byte[] body, string contentType)
        {
            name = Path.GetFileName(name);
            string boundary = contentType?.Split(';').Select(p => p.Trim())
                .FirstOrDefault(p => p.StartsWith("boundary=", StringComparison.OrdinalIgnoreCase))?.Substring(9).Trim('"');
            if (string.IsNullOrEmpty(boundary) || name.Length == 0 || name == SettingsFile)
            {
                return Refuse(400, "An upload is a multipart form with a file name.");
            }
            byte[] file = null;
            foreach (var (headers, content) in Parts(body, boundary))
            {
                if (headers.IndexOf("application/octet-stream", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    file = content;
                }
            }
            if (file == null)
            {
                return Refuse(400, "The upload holds no file part.");
            }
            File.WriteAllBytes(Path.Combine(Folder, name), file);
            return Json(new JObject { ["file"] = name, ["size"] = file.Length });
        }

        private static IEnumerable<(string, byte[])> Parts(byte[] body, string boundary)
        {
            byte[] delimiter = Encoding.ASCII.GetBytes("--" + boundary);
            int at = IndexOf(body, delimiter, 0);
            while (at >= 0)
            {
                int start = at + delimiter.Length;
                if (start + 2 <= body.Length && body[start] == '-' && body[start + 1] == '-')
                {
                    yield break;
                }
                int next = IndexOf(body, delimiter, start);
                if (next < 0)
                {
                    yield break;
                }
                int headersEnd = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), start);
                if (headersEnd >= 0 && headersEnd < next)
                {
                    string headers = Encoding.UTF8.GetString(body, start, headersEnd - start);
                    int contentStart = headersEnd + 4;
                    int contentEnd = next - 2; // the CRLF before the delimiter
                    yield return (headers, body.Skip(contentStart).Take(Math.Max(0, contentEnd - contentStart)).ToArray());
                }
                at = next;
            }
        }

        private static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            for (int i = from; i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j])
                {
                    j++;
                }
                if (j == pattern.Length)
                {
                    return i;
                }
            }
            return -1;
        }

        #endregion

        #region settings

        /// <summary>
        /// The settings a client may write; the others the meter only reports.
        /// </summary>
        internal static readonly string[] WritableSettings = { "Nickname", "ExchangeRate", "Threshold", "Criterion" };

        internal JObject ReadSettings()
        {
            string path = Path.Combine(Folder, SettingsFile);
            JObject settings = File.Exists(path)
                ? JObject.Parse(File.ReadAllText(path))
                : new JObject { ["Nickname"] = Name, ["ExchangeRate"] = 3, ["Threshold"] = 80.0, ["Criterion"] = 85.0 };
            settings["SerialNumber"] = Serial;
            settings["Model"] = Model;
            settings["FirmwareVersion"] = Firmware;
            return settings;
        }

        private (int, string, byte[]) Settings(string path, byte[] body, string variable)
        {
            JObject settings = ReadSettings();
            switch (path)
            {
                case CommConstants.GET_SETTINGS:
                    return Json(settings);
                case CommConstants.GET_SETTINGS_RW:
                    return Json(new JObject(settings.Properties().Where(p => WritableSettings.Contains(p.Name))));
                case CommConstants.SET_SETTINGS when body != null:
                    JObject posted;
                    try
                    {
                        posted = JObject.Parse(Encoding.UTF8.GetString(body));
                    }
                    catch (JsonReaderException ex)
                    {
                        return Refuse(400, ex.Message);
                    }
                    string[] refused = posted.Properties().Select(p => p.Name).Where(n => !WritableSettings.Contains(n)).ToArray();
                    if (refused.Length > 0)
                    {
                        return Refuse(400, "Not writable: " + string.Join(", ", refused));
                    }
                    foreach (JProperty setting in posted.Properties())
                    {
                        settings[setting.Name] = setting.Value;
                    }
                    return Keep(settings);
                case CommConstants.SET_SETTINGS when variable != null:
                    return SetVariable(settings, variable);
                default:
                    return Refuse(404, $"No such request: /{path}");
            }
        }

        /// <summary>
        /// A variable command of a settings push, "&lt;yyyyMMdd-HHmmss&gt;V&lt;name&gt;-&lt;value&gt;": a
        /// writable setting is kept at once, so RESET_VARIABLE_FILE finds nothing left pending.
        /// </summary>
        private (int, string, byte[]) SetVariable(JObject settings, string variable)
        {
            if (variable == "RESET_VARIABLE_FILE")
            {
                return Json(settings);
            }
            Match command = Regex.Match(variable, @"^\d{8}-\d{6}V(\w+)-(.*)$", RegexOptions.Singleline);
            if (!command.Success)
            {
                return Refuse(400, "Syntax error: " + variable);
            }
            string name = command.Groups[1].Value, value = command.Groups[2].Value;
            if (!WritableSettings.Contains(name))
            {
                return Refuse(400, "Not writable: " + name);
            }
            settings[name] = long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out long whole) ? new JValue(whole)
                : double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double number) ? new JValue(number)
                : new JValue(value);
            return Keep(settings);
        }

        private (int, string, byte[]) Keep(JObject settings)
        {
            var kept = new JObject(settings.Properties().Where(p => WritableSettings.Contains(p.Name)));
            File.WriteAllText(Path.Combine(Folder, SettingsFile), kept.ToString());
            return Json(ReadSettings());
        }

        #endregion

        private static (int, string, byte[]) Json(JToken json) =>
            (200, "application/json", Encoding.UTF8.GetBytes(json.ToString(Formatting.None)));

        private static (int, string, byte[]) Refuse(int status, string message) =>
            (status, "application/json", Encoding.UTF8.GetBytes(new JObject { ["status"] = status, ["error"] = message }.ToString(Formatting.None)));
    }
}
