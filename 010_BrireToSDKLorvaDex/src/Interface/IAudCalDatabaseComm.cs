using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// One end of an audit/calibration database sync: the meter and its identity.
    /// </summary>
    public interface IAudCalDatabaseComm
    {
        IMeterModel Meter { get; }
        string SerialNumber { get; }
        string HldVersion { get; }
        string ModelKey { get; }
        MeterType MeterType { get; }
    }
}
