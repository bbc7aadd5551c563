/*
 * Flags for JSON clean-up steps that combine by bitwise OR. AllButInvalidTokens is 0x0B, and All
 * is 0x0F.
 */
namespace BrireTo.SDK.LorvaDex.Core
{
    using System;

    [Flags]
    public enum JsonSanitization
    {
        None                = 0,
        DeletableTokens     = 0x01,
        WhitespacePadding   = 0x02,
        InvalidTokens       = 0x04,
        CheckChar           = 0x08,
        AllButInvalidTokens = DeletableTokens | WhitespacePadding | CheckChar,
        All                 = DeletableTokens | WhitespacePadding | InvalidTokens | CheckChar,
    }
}
