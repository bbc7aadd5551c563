using System.Globalization;

namespace LDStrings.Localization
{
    /// <summary>
    /// The culture the LDStrings texts are looked up in; null means the current UI culture.
    /// </summary>
    public static class LDCultureResources
    {
        public static CultureInfo Culture { get; set; }

        public static CultureInfo EffectiveCulture => Culture ?? CultureInfo.CurrentUICulture;
    }
}
