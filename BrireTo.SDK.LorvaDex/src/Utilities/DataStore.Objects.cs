namespace BrireTo.SDK.LorvaDex.Utilities
{
    using System;
    using System.IO;
    using Newtonsoft.Json;

    public partial class DataStore
    {
        /// <summary>
        /// The object kept as JSON in the named file of the folder; default where the file is
        /// missing or does not read as T.
        /// </summary>
        public static T ReadObject<T>(string fileName, string folder)
        {
            var path = System.IO.Path.Combine(folder ?? string.Empty, fileName);
            if (!File.Exists(path))
                return default;
            try
            {
                return JsonConvert.DeserializeObject<T>(File.ReadAllText(path));
            }
            catch (JsonException)
            {
                return default;
            }
        }

        /// <summary>
        /// Keeps the object as JSON in the named file of the folder, making the folder if needed.
        /// </summary>
        public static void WriteObject<T>(string fileName, T value, string folder)
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(System.IO.Path.Combine(folder, fileName), JsonConvert.SerializeObject(value));
        }
    }
}
