/*
 * Lists installer kinds; G4, valued 0, is the only member.
 */
namespace BrireTo.SDK.LorvaDex.Services {
    public enum InstallerType {
        G4=0,
    }
}
