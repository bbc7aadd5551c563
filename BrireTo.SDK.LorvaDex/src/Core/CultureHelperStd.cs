using System;
using System.Globalization;
using System.Threading;

namespace BrireTo.SDK.LorvaDex.Core
{
    public static class CultureHelperStd
    {
        /// <summary>
        /// Makes culture the culture and UI culture of the calling thread and the default of every
        /// thread started later.
        /// </summary>
        public static void SetDefaultCulture(CultureInfo culture)
        {
            if (culture == null)
            {
                throw new ArgumentNullException(nameof(culture));
            }
            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }
    }
}
