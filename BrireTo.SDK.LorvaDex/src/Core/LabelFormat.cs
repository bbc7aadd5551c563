namespace BrireTo.SDK.LorvaDex.Core
{
    public enum LabelFormat
    {
        /// <summary>
        /// Sample labels for 1.6 kHz; Abreviated is 2 and CPM is 3.
        /// </summary>
        NoHz = 0,       // "1.6k"
        WithHz = 1,     // "1.6kHz"
        Abreviated,     // "1.6k"
        CPM,            // 92.3 CPM instead of Hz
    }
}
