/*
 * Tab view kinds, numbered implicitly: Collection 0, Project 1, Meter 2.
 */
namespace BrireTo.SDK.LorvaDex.Core
{
    public enum LegacyTabViewType
    {
        Collection,
        Project,
        Meter
    }
}
