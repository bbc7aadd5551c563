using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// Meta block of the sound recordings of a sound level meter record.
    /// </summary>
    public class SoundRecordMetaBlock : IMetaBlock
    {
        public BlockTag BlockTag { get; set; } = BlockTag.MT_Sound;
    }
}
