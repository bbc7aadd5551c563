/*
 * Gives three connection change kinds, found, lost or changed, numbered 0 to 2.
 */
namespace BrireTo.SDK.LorvaDex.Utilities {
    public enum ConnectionAggregationType {
        FoundConnection, LostConnection, ChangeConnection
    }
}
