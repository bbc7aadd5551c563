/*
 * How a device is reached. Unknown is 0, the default value.
 */
namespace BrireTo.SDK.LorvaDex.Core
{
    public enum ConnectMethod
    {
        Unknown = 0,
        Usb,
        Internet
    }
}
