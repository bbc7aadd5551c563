/*
 * Serves the device panel's dialog texts as static properties. Each getter returns its own member
 * name through nameof, so each value equals its key, and no culture or resource lookup takes part.
 */
namespace LDStrings
{
    /// <summary>
    /// Texts of the device panel's dialogs. Display texts; the text of each key is the key's name.
    /// </summary>
    public static partial class Resources
    {
        /// <summary>
        /// nameof is fixed when the code is compiled, so renaming this property also changes the
        /// text it returns.
        /// </summary>
        public static string fmtMsgNoMetersInSerialRange => nameof(fmtMsgNoMetersInSerialRange);

        public static string strApplicationTitle => nameof(strApplicationTitle);

        public static string strConfirmAgencyUpdateTitle => nameof(strConfirmAgencyUpdateTitle);

        public static string strConfirmDeleteProjectPromptPart1 => nameof(strConfirmDeleteProjectPromptPart1);

        public static string strConfirmDeleteProjectTitle => nameof(strConfirmDeleteProjectTitle);

        public static string strConfirmUpdateDfuMeterTitle => nameof(strConfirmUpdateDfuMeterTitle);

        public static string strConfirmUpdateDirectionTitle => nameof(strConfirmUpdateDirectionTitle);

        public static string strConfirmUpdateStopsMeterTitle => nameof(strConfirmUpdateStopsMeterTitle);

        public static string strMsgDeleteProjectError => nameof(strMsgDeleteProjectError);

        /// <summary>
        /// Returns the text "strNo", not a translated answer word.
        /// </summary>
        public static string strNo => nameof(strNo);

        public static string strOldMeterMovedToNotInProject => nameof(strOldMeterMovedToNotInProject);

        public static string strTransportNotFound => nameof(strTransportNotFound);
    }
}
