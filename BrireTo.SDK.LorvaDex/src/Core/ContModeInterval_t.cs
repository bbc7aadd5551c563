/*
 * Interval choices for continuous mode, listed from longest to shortest, each with a display
 * label. Values are implicit, so H_24 is 0 and M_1 is 11, and casting the integer 6 gives M_30.
 * Inserting a member in the middle renumbers every later one and changes what a stored integer
 * means.
 */
namespace BrireTo.SDK.LorvaDex.Core
{
    public enum ContModeInterval_t
    {
        [DisplayString("", DisplayStringType.DisplayString, Name = "24 h")]
        H_24,
        [DisplayString("", DisplayStringType.DisplayString, Name = "12 h")]
        H_12,
        [DisplayString("", DisplayStringType.DisplayString, Name = "6 h")]
        H_6,
        [DisplayString("", DisplayStringType.DisplayString, Name = "4 h")]
        H_4,
        [DisplayString("", DisplayStringType.DisplayString, Name = "2 h")]
        H_2,
        [DisplayString("", DisplayStringType.DisplayString, Name = "1 h")]
        H_1,
        [DisplayString("", DisplayStringType.DisplayString, Name = "30 min")]
        M_30,
        [DisplayString("", DisplayStringType.DisplayString, Name = "15 min")]
        M_15,
        [DisplayString("", DisplayStringType.DisplayString, Name = "10 min")]
        M_10,
        [DisplayString("", DisplayStringType.DisplayString, Name = "5 min")]
        M_5,
        [DisplayString("", DisplayStringType.DisplayString, Name = "2 min")]
        M_2,
        [DisplayString("", DisplayStringType.DisplayString, Name = "1 min")]
        M_1,    // 1 minute
    }
}
