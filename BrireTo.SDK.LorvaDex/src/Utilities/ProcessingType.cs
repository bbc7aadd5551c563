/*
 * Lists the event processing modes with explicit int values 0, 1 and 2.
 */
namespace BrireTo.SDK.LorvaDex.Utilities {
    public enum ProcessingType:int {
        NotEnabled=0, ExtractEvents=1, SingleStrikeEvents=2
    }
}
