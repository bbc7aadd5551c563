/*
 * Passes the given culture to CultureHelperStd.SetDefaultCulture. Any exception is caught, and
 * only its message is written to the console, so callers never see the failure.
 */
using System;
using System.Runtime.CompilerServices;
using System.Globalization;

namespace BrireTo.SDK.LorvaDex.Core
{
    public static class LDCore
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetDefaultCulture(CultureInfo culture)
        {
            try
            {
                CultureHelperStd.SetDefaultCulture(culture);

           }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }//END CLASS DEFINITION LDCore
}
