/*
 * Date order choice: 0 puts the year first, 1 puts the day first.
 */
namespace BrireTo.SDK.LorvaDex.Core
{
    public enum DateFormatSpartan_t
    {
        YYYYMMDD    = 0,
        DDMMYYYY    = 1,
    }
}
