using System;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// One measurement grade for reverberation time: its name and the least number of source
    /// positions, microphone positions and decays per position it asks for.
    /// </summary>
    [Serializable]
    public struct IsoGrades_t
    {
        public string Grade;
        public int MinSourcePositions;
        public int MinMicPositions;
        public int MinDecays;
    }
}
