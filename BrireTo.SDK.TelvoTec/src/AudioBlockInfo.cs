using System.Collections.Generic;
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
        /// <summary>
        /// Positions of the audio blocks found, in file order.
        /// </summary>
        public IList<long> AudioBlockOffsets;
    }
}
