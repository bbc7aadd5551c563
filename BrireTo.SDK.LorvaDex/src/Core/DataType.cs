/*
 * Type codes for values, numbered explicitly from 0 to 12 so each code stays fixed. Unknown is 0,
 * the default for an unset field.
 */
namespace BrireTo.SDK.LorvaDex.Core
{
    public enum DataType
    {
        Unknown         = 0,
        Int             = 1,
        UInt            = 2,
        Float           = 3,
        FloatSeries     = 4,
        FloatWithFlags  = 5,
        String          = 6,
        ByteSeries      = 7,
        UIntSeries      = 8,
        Enumeration     = 9,
        UIntWithFlags   = 10,
        AnyDataSeries   = 11,
        B64String       = 12
    }
}
