namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Settings a meter model must refresh.
    /// </summary>
    public enum RefreshSettingsFlags
    {
    }
}
