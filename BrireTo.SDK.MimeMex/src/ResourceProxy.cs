namespace BrireTo.SDK.MimeMex
{
    /// <summary>
    /// Default proxy for generated resx class to force the assembly-level-default localization
    /// </summary>
    public class ResourceProxy : Properties.Resources
    {
    }
}
