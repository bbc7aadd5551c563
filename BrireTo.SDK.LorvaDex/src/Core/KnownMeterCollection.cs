using System;
using System.Collections.ObjectModel;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// A list of known-meter entries that can be written to a JSON file.
    /// </summary>
    public class KnownMeterCollection : Collection<KnownMeterEntry>
    {
        private static readonly JsonSerializerSettings s_settings = new JsonSerializerSettings
        {
            Converters = { new StringEnumConverter() },
            NullValueHandling = NullValueHandling.Ignore,
            Formatting = Formatting.Indented
        };

        /// <summary>
        /// Writes <paramref name="meters"/> to <paramref name="fileName"/> as a JSON list;
        /// <paramref name="log"/> is told what was written or why nothing was.
        /// </summary>
        public static void Serialize(KnownMeterCollection meters, Action<string> log, string fileName)
        {
            if (meters == null)
            {
                throw new ArgumentNullException(nameof(meters));
            }
            try
            {
                File.WriteAllText(fileName, JsonConvert.SerializeObject(meters, s_settings));
                log?.Invoke($"Wrote {meters.Count} known meter{(meters.Count == 1 ? "" : "s")} to {Path.GetFullPath(fileName)}");
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                log?.Invoke($"Could not write the known meters to {fileName}: {ex.Message}");
            }
        }
    }
}
