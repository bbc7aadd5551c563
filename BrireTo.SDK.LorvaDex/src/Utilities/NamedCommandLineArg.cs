namespace BrireTo.SDK.LorvaDex.Utilities
{
    /// <summary>
    /// Named command line arguments of the environment.
    /// </summary>
    public enum NamedCommandLineArg
    {
    }
}
