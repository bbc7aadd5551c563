namespace BrireTo.SDK.VelveDor.Utilities
{
    /// <summary>
    /// Page name constants; each value matches its field name.
    /// </summary>
    public class SpartanPageLocator
    {
        public const string DosimeterPage = "DosimeterPage";
        public const string AddMeterPage = "AddMeterPage";
        public const string DosimeterFilePage = "DosimeterFilePage";
        public const string HVMPage = "HVMPage";
        public const string Model831APage = "Model831APage";
        public const string SoundAdvisorPage = "SoundAdvisorPage";
        public const string SettingsPage = "SettingsPage";

        /// <summary>
        /// The page that shows the meter: the dosimeters theirs, the 831C the sound advisor, the 831A
        /// and the HVM theirs.
        /// </summary>
        public static string PageOf(Base.MeterViewModelBase meter)
        {
            switch (meter)
            {
                case ViewModels.M730MeterViewModel _:
                    return DosimeterPage;
                case ViewModels.M831CMeterViewModel _:
                    return SoundAdvisorPage;
                default:
                    return meter?.Model?.IsHvm == true ? HVMPage : Model831APage;
            }
        }
    }
}
