namespace BrireTo.SDK.VelveDor.ViewModels.FileManagement
{
    /// <summary>
    /// The model 130x meters keep their setup files apart from the other meters.
    /// </summary>
    public static class Mx130AdapterSelector
    {
        public const string KEY = "Mx130";

        public const string SETUP_ROOT = "Setups/Mx130";
    }

    /// <summary>
    /// The model 130 meters keep their setup files apart from the other meters.
    /// </summary>
    public static class M130AdapterSelector
    {
        public const string KEY = "M130";

        public const string SETUP_ROOT = "Setups/M130";
    }
}
