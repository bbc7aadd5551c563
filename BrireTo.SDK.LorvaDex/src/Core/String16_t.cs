namespace BrireTo.SDK.LorvaDex.Core
{
    using System;
    using System.Runtime.InteropServices;
    using BrireTo.SDK.LorvaDex.Interface;

    /// <summary>
    /// Fixed 16-byte text field of a device block, NUL padded.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct String16_t : ISupportByteArrayConversion
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = SpartanConstants.String16Len_)]
        public string str;

        public override string ToString()
        {
            return str ?? string.Empty;
        }
    }

    /// <summary>
    /// Fixed 32-byte text field of a device block, NUL padded.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct String32_t : ISupportByteArrayConversion
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = SpartanConstants.String32Len_)]
        public string str;

        public override string ToString()
        {
            return str ?? string.Empty;
        }
    }
}
