namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Layout of a sound level meter record: legacy records hold 16-bit block tags at a fixed
    /// offset and 8-byte aligned blocks of fixed header size; newer records begin each block with a
    /// 64-bit tag followed by the block length.
    /// </summary>
    public enum RecordType_t
    {
        RT_NONE,
        RT_LEGACY_SLM,
        RT_SLM
    }
}
