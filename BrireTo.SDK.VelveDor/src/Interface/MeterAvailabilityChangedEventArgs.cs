/*
 * Carries a meter view model and a ConnectionAggregationType together as event data; both are set
 * once in the constructor and exposed only through read-only properties.
 */
using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.VelveDor.Interface
{
    public class MeterAvailabilityChangedEventArgs : System.EventArgs
    {
        private readonly IMeterViewModel _meterViewModel;
        public IMeterViewModel MeterViewModel => _meterViewModel;
        private readonly ConnectionAggregationType _type;
        public ConnectionAggregationType Type => _type;

        public MeterAvailabilityChangedEventArgs(IMeterViewModel mvm, ConnectionAggregationType type)
        {
            _meterViewModel = mvm;
            _type = type;
        }
    }
}
