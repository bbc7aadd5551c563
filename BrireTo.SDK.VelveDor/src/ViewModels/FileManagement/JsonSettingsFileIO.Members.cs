using System;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.VelveDor.ViewModels.FileManagement
{
    public partial class JsonSettingsFileIO
    {
        private string _filePath;
        private string _fileContents;

        /// <summary>
        /// The setup folder the dialogs start in.
        /// </summary>
        public DirectoryInfo MeterFolder => new DirectoryInfo(this._setupRoot);

        /// <summary>
        /// The text of the settings file read last; null before any was read.
        /// </summary>
        public string FileContents => this._fileContents;

        /// <summary>
        /// The settings file read last.
        /// </summary>
        public string FilePath => this._filePath;

        /// <summary>
        /// Reads the settings file at <paramref name="path"/> into <see cref="FileContents"/>.
        /// </summary>
        public JsonSettingsFileIO GetFileContentsFromPath(string path)
        {
            this._filePath = path;
            this._fileContents = string.IsNullOrEmpty(path) || !File.Exists(path) ? null : File.ReadAllText(path);
            return this;
        }

        /// <summary>
        /// Brings <see cref="FileContents"/> to the shape of a classic settings file, whose settings
        /// stand under "Summary"/"Settings": a file that holds more keeps only those, a file that
        /// holds the settings object alone gets it put there.
        /// </summary>
        public Task PruneFileForFreeStandingClassicSettingsPathAsync()
        {
            return Task.Run(() =>
            {
                if (string.IsNullOrWhiteSpace(this._fileContents))
                {
                    return;
                }

                JObject root = JObject.Parse(this._fileContents);
                JObject settings = root["Summary"]?["Settings"] as JObject ?? root["Settings"] as JObject ?? root;
                var pruned = new JObject(new JProperty("Summary", new JObject(new JProperty("Settings", settings.DeepClone()))));
                this._fileContents = pruned.ToString();
            });
        }

        /// <summary>
        /// The text of the settings file at <paramref name="path"/>: the (pruned) contents read last
        /// when it is that file, else the file as it is.
        /// </summary>
        public async Task<string> ReadStringAsync(string path)
        {
            if (this._fileContents != null && string.Equals(path, this._filePath, StringComparison.Ordinal))
            {
                return this._fileContents;
            }

            using (var reader = new StreamReader(path))
            {
                return await reader.ReadToEndAsync().ConfigureAwait(false);
            }
        }
    }
}
