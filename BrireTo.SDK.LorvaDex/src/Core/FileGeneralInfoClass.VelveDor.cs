using System;

namespace BrireTo.SDK.LorvaDex.Core
{
    public partial class FileGeneralInfoClass
    {
        /// <summary>
        /// The number of the meter that recorded the file: its serial number.
        /// </summary>
        public string meterNumber => _serialNumber;

        /// <summary>
        /// When the recording started.
        /// </summary>
        public DateTime Date { get; set; }
    }
}
