namespace BrireTo.SDK.LorvaDex.Core
{
    using System;
    using BrireTo.SDK.LorvaDex.Interface;

    /// <summary>
    /// This is version 0 is the serialized (byte-reordered) version of the device
    /// information used in Spartan-T and Spartan-TS systems.
    /// 
    /// The byte-order is controlled by the dev block version WITHIN the structure.
    /// That means that when you read it, you know the order.
    /// 
    /// All multi-byte fields that are written to the dev block have their MSB-to-LSB
    /// order forced to be System-to-Network order (little-endian).
    /// </summary>
    [Serializable]
    public struct DeviceInfoSpartanV1_t : ISupportByteArrayConversion
    {
        /// <summary>
        /// Layout version 0; the fields must stay in this order.
        /// </summary>
        public String16_t SerialNumber;     // serial number
        public String32_t Model;            // model number of product
        public String16_t HWVersion;        // hardware version
        public String16_t FWVersion;        // firmware version
        public float Sensitivity;   // microphone sensitivity
    }

    /// <summary>
    /// This is version 1 is the serialized (byte-reordered) version of the device
    /// information used in Spartan-T and Spartan-TS systems.
    /// 
    /// The byte-order is controlled by the dev block version WITHIN the structure.
    /// That means that when you read it, you know the order.
    /// 
    /// All multi-byte fields that are written to the dev block have their MSB-to-LSB
    /// order forced to be System-to-Network order (little-endian).
    /// </summary>
    [Serializable]
    public struct DeviceInfoSpartanV2_t : ISupportByteArrayConversion
    {
        /// <summary>
        /// Extends V1 with manufacturer, build date and options, keeping V1's fields first.
        /// </summary>
        public String16_t SerialNumber;     // serial number
        public String32_t Model;            // model number of product
        public String16_t HWVersion;        // hardware version
        public String16_t FWVersion;        // firmware version
        public float Sensitivity;   // microphone sensitivity

        public String32_t Manufacturer;     // the name of the device manufacturer
        public uint FWDate;         // the firmware build date/time
        /// <summary>
        /// Fixed buffer inline of 8 uints (32 bytes); it requires unsafe compilation.
        /// </summary>
        public unsafe fixed uint Options[8];        // each future device might use these bits differently
    }

    /// <summary>
    /// This is the complete device information structure.
    /// 
    /// The byte-order is controlled by the device block version that must come at
    /// the front of the device information block.  This allows the device to know
    /// the byte-order without the UI knowing before the version is read.
    /// </summary>
    [Serializable]
    public struct DeviceInfoSpartan_t : ISupportByteArrayConversion
    {
        /// <summary>
        /// Full layout, which is V2 plus SequenceId at the end.
        /// </summary>
        public String16_t SerialNumber;     // serial number
        public String32_t Model;            // model number of product
        public String16_t HWVersion;        // hardware version
        public String16_t FWVersion;        // firmware version
        public float Sensitivity;   // microphone sensitivity

        public String32_t Manufacturer;     // the name of the device manufacturer
        public uint FWDate;         // the firmware build date/time
        public unsafe fixed uint Options[8];    // capability bits
        public uint SequenceId;     // firmware sequence id number
    }
}
