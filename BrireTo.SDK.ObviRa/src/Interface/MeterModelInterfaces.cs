using BrireTo.SDK.LorvaDex.Interface;

namespace BrireTo.SDK.ObviRa.Interface
{
    /// <summary>
    /// A sound level meter that stores its results as files.
    /// </summary>
    public interface ISlmMeterModel : IMeterModel
    {
    }

    /// <summary>
    /// A meter with a second flash store beside its SD card.
    /// </summary>
    public interface IMeterHasSD2Flash
    {
    }

    /// <summary>
    /// The 831C sound level meter.
    /// </summary>
    public interface I831CMeterModel : ISlmMeterModel
    {
    }

    /// <summary>
    /// The x21 meters of the Spartan family.
    /// </summary>
    public interface IMx21MeterModel : ISpartanMeterModel
    {
    }

    /// <summary>
    /// A meter whose model is not known yet.
    /// </summary>
    public interface INewMeterModel : IMeterModel
    {
    }
}
