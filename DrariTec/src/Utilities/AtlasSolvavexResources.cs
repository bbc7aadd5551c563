/*
 * Holds fixed branding text and the logo file name for the Solvavex theme as static read-only
 * properties. The static constructor fills them once, before their first use.
 */
using Xamarin.Forms;

namespace DrariTec.Utilities
{
    public class AtlasSolvavexResources
    {
        private static string _appName;
        public static string AppName
        {
            get => _appName;
        }

        private static string _appVersion;
        public static string AppVersion
        {
            get => _appVersion;
        }

        private static string _logo;
        public static string Logo
        {
            get => _logo;
        }

        private static string _mfrAndAppName;
        public static string MfrAndAppName
        {
            get => _mfrAndAppName;
        }

        /// <summary>
        /// These values are literals here; the version string is not read from the build constants.
        /// </summary>
        static AtlasSolvavexResources()
        {
            _appName = "Atlas 3/5";
            _appVersion = "1.0";
            _logo = "Solvavex.png";
            _mfrAndAppName = "Solvavex Systems, Inc. Atlas 3/5";
        }
    }
}
