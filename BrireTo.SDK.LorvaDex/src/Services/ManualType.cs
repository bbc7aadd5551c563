/*
 * Numbers manual and document entries from 0 to 21. Values 13 through 21 are the release history
 * entries, and values 0 through 12 cover the manuals and the support entry.
 */
namespace BrireTo.SDK.LorvaDex.Services {
    public enum ManualType {
        G4=0,
        I831=1,
        I831C=2,
        Spartan730=3,
        SpartanX21=4,
        SoundExpertX21=5,
        I770=6,
        INT_ET=7,
        NMS044=8,
        NMS045=9,
        IHVM200=10,
        IAUDCal=11,
        ManualsAndSupport=12,
        ReleaseHistory_G4=13,
        ReleaseHistory_831=14,
        ReleaseHistory_831C=15,
        ReleaseHistory_Spartan=16,
        ReleaseHistory_X21=17,
        ReleaseHistory_X21SE=18,
        ReleaseHistory_LxT=19,
        ReleaseHistory_INT_ET=20,
        ReleaseHistory_HVM200=21,
    }
}
