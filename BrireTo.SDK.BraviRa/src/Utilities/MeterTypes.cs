using System;
using System.Collections.Generic;
using System.Linq;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.BraviRa.Utilities
{
    /// <summary>
    /// The meter types this library handles, and the meter that stands in for a development
    /// meter on this machine.
    /// </summary>
    public class MeterTypes
    {
        /// <summary>
        /// Serial number of the development meter served on 127.0.0.1.
        /// </summary>
        public const string DevBinSerialNumber = "DEVBIN0000";

        private readonly HashSet<MeterType> _known;

        /// <summary>
        /// Every meter type except the placeholders (Unknown, eNoMeter, Invalid).
        /// </summary>
        public MeterTypes()
        {
            _known = new HashSet<MeterType>(Enum.GetValues(typeof(MeterType)).Cast<MeterType>()
                .Where(t => t != MeterType.Unknown && t != MeterType.eNoMeter && t != MeterType.Invalid));
        }

        public IEnumerable<MeterType> Known => _known;

        /// <summary>
        /// <paramref name="type"/> when it is a type this library handles, otherwise Unknown.
        /// </summary>
        public MeterType GetByMeterType(MeterType type)
        {
            return _known.Contains(type) ? type : MeterType.Unknown;
        }
    }
}
