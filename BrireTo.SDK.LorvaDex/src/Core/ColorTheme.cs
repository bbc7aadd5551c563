/*
 * Dark is 0 and Light is explicitly 5, so 1 to 4 are unnamed.
 */
namespace BrireTo.SDK.LorvaDex.Core
{
    public enum ColorTheme
    {
        Dark,
        Light = 5
    }
}
