/*
 * Detector choice, numbered 0 to 3 in the same order as DetectorSelect_t.
 */
namespace BrireTo.SDK.LorvaDex.Core
{
    public enum DetectorSelect
    {
        Impulse = 0,
        Fast    = 1,
        Slow    = 2,
        Linear  = 3,
    }
}
