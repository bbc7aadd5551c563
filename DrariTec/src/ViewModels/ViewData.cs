namespace DrariTec.ViewModels
{
    /// <summary>
    /// The keys of the pages the app navigates to.
    /// </summary>
    public static class ViewData
    {
        public static class ViewNames
        {
            public const string VwOpenFiles = "OpenFiles";
            public const string VwSettings = "Settings";
            public const string VwAddMeter = "AddMeter";
            public const string VwChart = "Chart";
        }
    }
}
