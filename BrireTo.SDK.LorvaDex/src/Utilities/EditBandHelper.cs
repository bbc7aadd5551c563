/*
 * Holds fixed offsets: 1 for the Spartan spreadsheet header, and 2 for each HVM chart and
 * spreadsheet begin and end edge.
 */
namespace BrireTo.SDK.LorvaDex.Utilities {
    public static class EditBandHelper {
        public const int SPREADSHEET_SPARTAN_HEADER_OFFSET=1;
        public const int CHART_HVM_BEGIN_OFFSET = 2;
        public const int CHART_HVM_END_OFFSET = 2;
        public const int SPREADSHEET_HVM_BEGIN_OFFSET = 2;
        public const int SPREADSHEET_HVM_END_OFFSET = 2;
    }
}
