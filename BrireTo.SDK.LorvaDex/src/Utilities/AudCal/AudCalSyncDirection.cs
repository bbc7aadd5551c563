/*
 * Gives the two sync directions: ToPc is 0 and FromPc is 1.
 */
namespace BrireTo.SDK.LorvaDex.Utilities.AudCal {
    public enum AudCalSyncDirection {
        ToPc, FromPc
    }
}
