using System;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// One row of a lookup table: the value the instrument stores and the entry shown for it.
    /// </summary>
    [Serializable]
    public struct GenericLookup_t
    {
        public int Value;
        public string Entry;
    }

    /// <summary>
    /// One row of a lookup table whose stored value is a float, such as a period in seconds.
    /// </summary>
    [Serializable]
    public struct GenericLookupFloat_t
    {
        public float Value;
        public string Entry;
    }
}
