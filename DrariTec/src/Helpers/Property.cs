using Xamarin.Forms;

namespace DrariTec.Helpers
{
    /// <summary>
    /// The app's own settings, kept by the platform in the application's properties.
    /// </summary>
    public static class Property
    {
        /// <summary>
        /// The number format the person chose (an index into the languages).
        /// </summary>
        public const string FormatSetting = "FormatSetting";

        public static object GetProperty(string key)
        {
            var properties = Application.Current?.Properties;
            return properties != null && properties.TryGetValue(key, out var value) ? value : null;
        }
    }
}
