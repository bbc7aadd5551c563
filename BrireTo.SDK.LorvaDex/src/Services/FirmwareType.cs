/*
 * Numbers the firmware families from 0 to 6, one code per family.
 */
namespace BrireTo.SDK.LorvaDex.Services
{
    public enum FirmwareType
    {
        M200 = 0,
        M831 = 1,
        M831C = 2,
        LxT = 3,
        IntEt = 4,
        M730 = 5,
        M821 = 6,
    }
}
