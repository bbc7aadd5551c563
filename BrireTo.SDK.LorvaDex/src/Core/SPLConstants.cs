namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Sentinels for sound level measurements that hold no valid value.
    /// </summary>
    public static class SPLConstants
    {
        /// <summary>
        /// The level a measurement holds until a valid value is read.
        /// </summary>
        public const float INVALID_MEAS_FLOAT = -1000.0f;

        /// <summary>
        /// A new band array of the given length with every band set to INVALID_MEAS_FLOAT; by
        /// default it is long enough for every octave and third-octave band of a record.
        /// </summary>
        public static float[] InvalidOba(int bands = SpartanConstants.NumOba48Bands_)
        {
            var oba = new float[bands];
            for (var i = 0; i < oba.Length; i++)
            {
                oba[i] = INVALID_MEAS_FLOAT;
            }
            return oba;
        }
    }
}
