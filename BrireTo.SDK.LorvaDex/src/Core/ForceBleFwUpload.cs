namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Bluetooth firmware upload prompt: default behaviour, always force, or never force.
    /// </summary>
    public enum ForceBleFwUpload   //!< Defines the force bluetooth firmware upload dialog settings
    {
        Default     = 0,
        Always      = 1,
        Never       = 2
    }
}
