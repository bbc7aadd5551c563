/*
 * Numbers the images with explicit values that run from 0 to 66 without gaps, so each id can stand
 * for a position in the image list. Related images are grouped in runs: toolbar actions,
 * connection types, device models with their variants, signal levels, battery levels, status marks
 * and letters.
 */
namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Image ids; the values follow the order of the image list.
    /// </summary>
    public enum ImageId
    {
        None    = 0,    // assign this image

        Stop        = 1,     // from images.lst
        Download    = 2,
        AutoDownload    = 3,
        DataFiles       = 4,
        NoDataFiles     = 5,
        Pause           = 6,
        Run             = 7,
        Reset           = 8,

        ConnUSB         = 9,   //  CONNECT_USB
        ConnEthernet    = 10,  //  CONNECT_ENET
        ConnUDP         = 11,  //  CONNECT_UDP

        /// <summary>
        /// Each variant follows its base image. For example, HVM is 12 and HVM_Gray is 13, and
        /// Spartan is 14, with its colored and gray forms at 15 to 17.
        /// </summary>
        HVM             = 12,
        HVM_Gray        = 13,
        Spartan         = 14,
        Spartan_Yellow  = 15,
        Spartan_Red     = 16,
        Spartan_Gray    = 17,
        M821            = 18,
        M821_Gray       = 19,
        SLM             = 20,
        SLM_Gray        = 21,

        About           = 22,
        ShowMenu        = 23,
        ShowMenuTall    = 24,
        AddNew          = 25,

        Bluetooth       = 26,
        RSSINoCon       = 27,
        /// <summary>
        /// RSSI0 to RSSI3 are consecutive, so RSSI0 plus a level from 0 to 3 gives the matching id.
        /// For example, 28 + 2 = 30, which is RSSI2.
        /// </summary>
        RSSI0           = 28,
        RSSI1           = 29,
        RSSI2           = 30,
        RSSI3           = 31,

        /// <summary>
        /// Batt0 to Batt9 are consecutive, so Batt0 plus a level from 0 to 9 gives the matching id.
        /// For example, 32 + 7 = 39, which is Batt7.
        /// </summary>
        Batt0           = 32,
        Batt1           = 33,
        Batt2           = 34,
        Batt3           = 35,
        Batt4           = 36,
        Batt5           = 37,
        Batt6           = 38,
        Batt7           = 39,
        Batt8           = 40,
        Batt9           = 41,

        Sleeping        = 42,
        RunPending      = 43,
        Pending         = 44,

        LetterA     = 45,
        LetterF     = 46,
        LetterR     = 47,
        LetterS     = 48,

        AuthReqd    =   49,     // from au200.png
        Warning     =   50,     // from warning32.png

        BluetoothConnected      = 51,
        BluetoothDisconnected   = 52,
        CalibrationNeeded       = 53,
        ConnectionProperties    = 54,
        CorrectRhombus          = 55,
        CorrectRhombusSelected  = 56,
        DBSelectRow             = 57,
        LogInformation          = 58,
        M711                    = 59,
        M720                    = 60,
        M730                    = 61,
        M876                    = 62,
        Nl32                    = 63,
        Nl42                    = 64,
        Nl62                    = 65,
        /// <summary>
        /// Emulating is the highest value, 66. An image added at the end of the list would take 67,
        /// so ids still match list order.
        /// </summary>
        Emulating               = 66,

    }
}
