/*
 * ArchiveOp, passed to the Archive constructor, picks Load or Store; both status enums share
 * Valid, Invalid and Null.
 */
namespace BrireTo.SDK.LorvaDex.Archive
{
    public enum ArchiveOp
    {
        Load,
        Store
    }

    public enum OleCurrencyStatus
    {
        Valid,
        Invalid,
        Null
    }

    public enum OleDateTimeStatus
    {
        Valid,
        Invalid,
        Null
    }
}
