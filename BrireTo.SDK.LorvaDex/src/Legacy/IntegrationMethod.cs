namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Integration applied to spectra data.
    /// </summary>
    public enum IntegrationMethod
    {
        IM_NONE = 0
    }
}
