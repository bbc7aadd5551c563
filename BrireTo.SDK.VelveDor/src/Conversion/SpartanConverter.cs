using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using BrireTo.SDK.LDTranslateManagerStd;
using BrireTo.SDK.LDTranslateManagerStd.Properties;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Extensions;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.ObviRa.Models;
using Newtonsoft.Json;

namespace BrireTo.SDK.VelveDor.Conversion
{
    /// <summary>
    /// What splitting an activity file gave: the activities it holds.
    /// </summary>
    public class ActivityConversionResult
    {
        public ActivityConversionResult(IList<ILDRecord> activityList)
        {
            ActivityList = activityList ?? new List<ILDRecord>();
        }

        public IList<ILDRecord> ActivityList { get; }

        /// <summary>
        /// True when the file gave no activity.
        /// </summary>
        public bool ExtractFailed => ActivityList.Count == 0;
    }

    /// <summary>
    /// Converts downloaded Spartan data into records.
    /// </summary>
    public interface ISpartanConverter
    {
        /// <summary>
        /// Reads the downloaded file into the converter's target format.
        /// </summary>
        IList<ILDRecord> ConvertSpartanData(FileInfo file, bool isLogFile, string model, bool propertiesOnly,
            DownloadCause cause, string serialNumber, DateTime launchTime);
    }

    /// <summary>
    /// Reads downloaded data files with the translator of the translate manager for the meter's
    /// model (Spartan unless the model is a sound level meter or a vibration meter); the records
    /// read go into the target format (a <see cref="SpartanG4"/>) when there is one.
    /// </summary>
    public class SpartanConverter : ISpartanConverter
    {
        private readonly SpartanG4 _target;
        private readonly TranslateManager _translateManager;

        public SpartanConverter()
            : this(null)
        {
        }

        public SpartanConverter(SpartanG4 target, TranslateManager translateManager = null)
        {
            _target = target;
            _translateManager = translateManager ?? TranslateManager.Instance;
        }

        /// <summary>
        /// Reads the activities of an activity file.
        /// </summary>
        public ActivityConversionResult ConvertActivityFile(string path)
        {
            return new ActivityConversionResult(Translate(path, false));
        }

        public IList<ILDRecord> ConvertSpartanData(FileInfo file, bool isLogFile, string model, bool propertiesOnly,
            DownloadCause cause, string serialNumber, DateTime launchTime)
        {
            if (file == null)
            {
                throw new ArgumentNullException(nameof(file));
            }

            Tuple<LorvaDex.Services.ServiceReply, IList<ILDRecord>> result =
                _translateManager.TranslateBinaryData(TypeOf(model), file.FullName, propertiesOnly, false, false);
            if (result.Item1.Response != LorvaDex.Services.ServiceResponse.Success &&
                result.Item1.Response != LorvaDex.Services.ServiceResponse.SuccessWithParseError)
            {
                throw new InvalidDataException($"{file.Name} was not translated ({result.Item1.Response}): {result.Item1.Message}");
            }

            IList<ILDRecord> records = result.Item2;
            _target?.Load(records, new SpartanDataSource(file, isLogFile, model, cause, serialNumber, launchTime));
            return records;
        }

        /// <summary>
        /// The family of the files a meter of the model writes.
        /// </summary>
        public static TranslateType TypeOf(string model)
        {
            model = model ?? string.Empty;
            return model.ContainsIgnoreCase("831") || model.ContainsIgnoreCase("LxT") ? TranslateType.Slm
                : model.ContainsIgnoreCase("HVM") ? TranslateType.Hvm
                : TranslateType.Spartan;
        }

        private IList<ILDRecord> Translate(string path, bool propertiesOnly)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return new List<ILDRecord>();
            }

            Tuple<LorvaDex.Services.ServiceReply, IList<ILDRecord>> result =
                _translateManager.TranslateBinaryData(TranslateType.Spartan, path, propertiesOnly, false, false);
            return result?.Item2 ?? new List<ILDRecord>();
        }
    }

    /// <summary>
    /// Where converted Spartan data came from.
    /// </summary>
    public class SpartanDataSource
    {
        public SpartanDataSource(FileInfo file, bool isLogFile, string model, DownloadCause cause, string serialNumber, DateTime launchTime)
        {
            File = file;
            IsLogFile = isLogFile;
            Model = model;
            Cause = cause;
            SerialNumber = serialNumber;
            LaunchTime = launchTime;
        }

        public FileInfo File { get; }

        public bool IsLogFile { get; }

        public string Model { get; }

        public DownloadCause Cause { get; }

        public string SerialNumber { get; }

        public DateTime LaunchTime { get; }
    }

    /// <summary>
    /// Converted Spartan records and their export: JSON (the records as they are) and CSV (one row
    /// per record, a column per plain property), written next to the data file.
    /// </summary>
    public class SpartanG4
    {
        private IList<ILDRecord> _records = new List<ILDRecord>();

        public IList<ILDRecord> Records => _records;

        /// <summary>
        /// Where the records came from; null before any were loaded.
        /// </summary>
        public SpartanDataSource Source { get; private set; }

        public void Load(IList<ILDRecord> records, SpartanDataSource source)
        {
            _records = records ?? new List<ILDRecord>();
            Source = source;
        }

        /// <summary>
        /// Writes the records in the kinds of <paramref name="exportTypes"/> next to
        /// <paramref name="dataFile"/> (nothing unless <paramref name="doExport"/>). Existing files
        /// are kept unless <paramref name="overwrite"/>. Kinds this export cannot write are logged
        /// and left out. Returns the files written.
        /// </summary>
        public async Task<IList<string>> ExportToFileAsync(FileManagerModel.ExportFileTypes exportTypes, bool overwrite,
            LanguageStrings strings, bool runningG4, DateTime launchTime, int serial, bool doExport, FileInfo dataFile)
        {
            var written = new List<string>();
            if (!doExport || dataFile == null || exportTypes == FileManagerModel.ExportFileTypes.None)
            {
                return written;
            }

            string basePath = Path.Combine(dataFile.DirectoryName ?? ".", Path.GetFileNameWithoutExtension(dataFile.Name));
            if (exportTypes.HasFlag(FileManagerModel.ExportFileTypes.JSON))
            {
                string path = basePath + ".json";
                if (overwrite || !File.Exists(path))
                {
                    var document = new
                    {
                        serial,
                        launchTime,
                        records = _records,
                    };
                    await WriteAsync(path, JsonConvert.SerializeObject(document, Formatting.Indented, new JsonSerializerSettings
                    {
                        ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                    })).ConfigureAwait(false);
                    written.Add(path);
                }
            }

            if (exportTypes.HasFlag(FileManagerModel.ExportFileTypes.CSV))
            {
                string path = basePath + ".csv";
                if (overwrite || !File.Exists(path))
                {
                    await WriteAsync(path, ToCsv(_records)).ConfigureAwait(false);
                    written.Add(path);
                }
            }

            foreach (FileManagerModel.ExportFileTypes other in new[] { FileManagerModel.ExportFileTypes.XLSX, FileManagerModel.ExportFileTypes.Audio })
            {
                if (exportTypes.HasFlag(other))
                {
                    Log.LDDebug($"Export of {dataFile.Name} as {other} is not available here.");
                }
            }

            return written;
        }

        private static async Task WriteAsync(string path, string text)
        {
            using (var writer = new StreamWriter(path, false, new UTF8Encoding(false)))
            {
                await writer.WriteAsync(text).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// One row per record, a column per readable property of a plain type.
        /// </summary>
        public static string ToCsv(IEnumerable<ILDRecord> records)
        {
            List<ILDRecord> list = records?.Where(r => r != null).ToList() ?? new List<ILDRecord>();
            var builder = new StringBuilder();
            if (list.Count == 0)
            {
                return builder.ToString();
            }

            List<PropertyInfo> columns = list[0].GetType()
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && IsPlain(p.PropertyType))
                .ToList();
            builder.AppendLine(string.Join(",", columns.Select(c => Quote(c.Name))));
            foreach (ILDRecord record in list)
            {
                builder.AppendLine(string.Join(",", columns.Select(c => Quote(Format(Read(c, record))))));
            }
            return builder.ToString();
        }

        private static object Read(PropertyInfo property, object record)
        {
            try
            {
                return property.DeclaringType.IsInstanceOfType(record) ? property.GetValue(record) : null;
            }
            catch (TargetInvocationException)
            {
                return null;
            }
        }

        private static bool IsPlain(Type type)
        {
            Type t = Nullable.GetUnderlyingType(type) ?? type;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(DateTimeOffset) || t == typeof(TimeSpan);
        }

        private static string Format(object value) =>
            value is IFormattable formattable ? formattable.ToString(null, CultureInfo.InvariantCulture) : value?.ToString() ?? string.Empty;

        private static string Quote(string text) =>
            text.IndexOfAny(new[] { ',', '"', '\n', '\r' }) >= 0 ? "\"" + text.Replace("\"", "\"\"") + "\"" : text;
    }
}
