namespace BrireTo.SDK.LorvaDex.Utilities
{
    using System;
    using BrireTo.SDK.LorvaDex.Legacy;

    /// <summary>
    /// Checks meter types given by callers.
    /// </summary>
    public static class MeterTypeFactory
    {
        /// <summary>
        /// The type itself when it names a meter; throws for an unknown or undefined type.
        /// </summary>
        public static MeterType NormalizeType(MeterType type)
        {
            if (type == MeterType.Unknown || !Enum.IsDefined(typeof(MeterType), type))
            {
                throw new ArgumentException($"Not a meter type: {type}", nameof(type));
            }
            return type;
        }
    }
}
