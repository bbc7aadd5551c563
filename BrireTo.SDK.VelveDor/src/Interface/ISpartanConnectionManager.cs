using System.Reactive;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Legacy;
using ReactiveUI;

namespace BrireTo.SDK.VelveDor.Interface
{
    /// <summary>
    /// The connection of a Spartan meter: what meter it reaches and which protocol functions it
    /// supports.
    /// </summary>
    public interface ISpartanConnectionManager
    {
        /// <summary>
        /// The meter type as the meter reports it.
        /// </summary>
        MeterType DetailedMeterType { get; }

        /// <summary>
        /// Whether the meter supports protocol function 12 (x21 settings).
        /// </summary>
        bool SupportsF12 { get; }

        /// <summary>
        /// Whether the meter supports protocol function 17 (settings of the other Spartans).
        /// </summary>
        bool SupportsF17 { get; }

        /// <summary>
        /// Connects to the meter; executing while a connection is being made.
        /// </summary>
        ReactiveCommand<Unit, Unit> ConnectingCommand { get; }
    }
}
