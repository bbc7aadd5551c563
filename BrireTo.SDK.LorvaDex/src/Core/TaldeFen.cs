using System.Linq;
using BrireTo.SDK.LorvaDex.Legacy;
using DynamicData;
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// This is a helper class to accept various strings read from the GUI
    /// and convert them into namespaces that are understandable by the
    /// meter.
    /// </summary>
    public class TaldeFen
    {
        /// <summary>
        /// How numbers are written: dec_dig is the count of digits after the decimal point.
        /// </summary>
        public class ConvertOptions
        {
            public int dec_dig = 1;
        }

        /// <summary>
        /// Each converter has its own options.
        /// </summary>
        public ConvertOptions DefaultOptions { get; } = new ConvertOptions();

        //from LD830.cpp
        public static readonly float MetersToFeet = 3.281f;
        /// <summary>
        /// Each factor multiplies a metric value to give the imperial one, so 10 mm times MmToIn
        /// gives about 0.394 in.
        /// </summary>
        public static readonly float MmToIn       = 1/25.4f;
        public static readonly float Cm2ToIn2     = 1/6.4516f;
        public static readonly float KphToMph     = 0.6214f;
        public static readonly float MpsToMph     = 2.237f;

        /// <summary>
        /// This method converts a count of seconds into d(ays)h(ours)m(inutes)s(econds).
        /// </summary>
        /// <param name="val"></param>
        /// <param name="days"></param>
        /// <param name="hours"></param>
        /// <param name="mins"></param>
        /// <param name="secs"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SecondsToDDHHMMSS( float val, ref int days, ref int hours, 
                                              ref int mins, ref float secs)
        {
            // convert to days
            days = (int)( val / LDConstants.SecondsPerDay );
            // The cast truncates toward zero, so 90061 seconds gives 1 day and leaves 3661 seconds
            // for the hours step.
            double subDays = (double)( days ) * LDConstants.SecondsPerDay;
            // subtract to get seconds
            // convert to hours
            double secs2 = val - subDays;
            // The arithmetic runs in double so the remainders stay close to val; 3661 seconds
            // gives 1 hour and leaves 61.
            hours = (int)( secs2 / LDConstants.SecondsPerHour );
            // subtract to get seconds
            double subHours = (double)( hours ) * LDConstants.SecondsPerHour;
            // convert to minutes
            double secs3 = secs2 - subHours;
            // With 61 seconds left this gives 1 minute, and secs ends as 1.0, so 90061 becomes 1d
            // 1h 1m 1s.
            mins = (int)( secs3 / LDConstants.SecondsPerMinute );
            // subtract to get seconds
            double subMins = (double)( mins ) * LDConstants.SecondsPerMinute;
            // Only the seconds part keeps a fraction; a negative val makes every part zero or
            // negative, because each cast truncates toward zero.
            secs = (float)( secs3 - subMins );
        }//END METHOD DEFINITION SecondsToDDHHMMSS
    }//END CLASS DEFINITION TaldeFen
}
