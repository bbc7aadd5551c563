using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// Describes one audio block found while parsing a recording.
    /// </summary>
    public struct AudioBlockInfo
    {
        public bool firstRec;
        public AudioFormat format;
        public string token;
        public int audioRecord;
        public bool valid;
    }
}
