/*
 * Describes a fixed binary block of user preferences: seven 4-byte numeric fields, then four
 * 32-byte ANSI text fields, packed without padding into 156 bytes.
 */
using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// User preference block: weighting and detector choices, the remote and microphone set-up,
    /// and the user's text fields.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct UserPreferences_t : ISupportByteArrayConversion
    {
        public int PreWtA;
        public int PreWtXtra;
        public int Operating;
        public int RemoteType;
        public int Microphone;
        public int FastSlowImpulse;
        public float ImpulsivePass;

        /// <summary>
        /// Name starts at byte 28, so reordering or resizing any field moves every later offset;
        /// each text field keeps at most 31 characters plus its terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string Name;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string Operator;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string Location;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string JobName;
    }
}
