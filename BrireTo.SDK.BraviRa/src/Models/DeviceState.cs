namespace BrireTo.SDK.BraviRa.Models
{
    /// <summary>
    /// Settings of a meter the connection server synchronises, each one byte as the meter keeps
    /// it.
    /// </summary>
    public class DeviceState
    {
        public byte commMode;
        public byte commBitRate;
        public byte logType;
        public byte logInterval;
        public byte logFloor;
        public byte readDialStyle;
    }
}
