namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// The MAC addresses of one meter, by <see cref="MACType"/>.
    /// </summary>
    public sealed class MacAddressSet
    {
        public MacAddressSet(MacAddress regular, MacAddress left)
        {
            Regular = regular ?? MacAddress.None;
            Left = left ?? MacAddress.None;
        }

        /// <summary>
        /// The address the meter reports as its own.
        /// </summary>
        public MacAddress Regular { get; }

        /// <summary>
        /// The address of the meter's left network port.
        /// </summary>
        public MacAddress Left { get; }

        /// <summary>
        /// The address of the given kind; a kind the meter did not report gives the regular
        /// address.
        /// </summary>
        public MacAddress GetMac(MACType type = MACType.Regular)
        {
            return type == MACType.Left && !Left.IsNone ? Left : Regular;
        }
    }
}
