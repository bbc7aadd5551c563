/*
 * Holds levels for the Lden day, evening and night periods and the Ldn day and night periods, each
 * with a matching T_ field.
 */
namespace BrireTo.SDK.LorvaDex.Core
{
    public struct CommNoiseResults
    {
        public double LdenDay;
        public double LdenEve;
        public double LdenNight;
        public double LdnDay;
        public double LdnNight;
        public double T_LdenDay;
        public double T_LdenEve;
        public double T_LdenNight;
        public double T_LdnDay;
        public double T_LdnNight;
    }
}
