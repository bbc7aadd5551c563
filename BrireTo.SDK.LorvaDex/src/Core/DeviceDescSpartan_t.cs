/*
 * Device description block: an inline array of SpartanConstants.MaxDeviceDescLength_ bytes,
 * marshaled as single bytes, followed by an int length.
 */
namespace BrireTo.SDK.LorvaDex.Core
{
    using System;
    using System.Runtime.InteropServices;
    using BrireTo.SDK.LorvaDex.Interface;

    [Serializable]
    public struct DeviceDescSpartan_t : ISupportByteArrayConversion
    {

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = SpartanConstants.MaxDeviceDescLength_, ArraySubType = UnmanagedType.U1)]
        public byte[] deviceDesc; // byte blob for device description block
        public int length;
    }
}
