/*
 * Shows a meter page for an M831C view model, with its layout taken from XAML.
 */
using GalaSoft.MvvmLight.Messaging;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.VelveDor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LDCultureResources = LDStrings.Localization.LDCultureResources;

namespace DrariTec.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoundAdvisorPage : MeterPage
    {
		public SoundAdvisorPage (M831CMeterViewModel device)
			: base(device)
		{
			InitializeComponent ();
            // Each page built flips the extended flag, so two pages built in turn leave it as it
            // was.
            device.IsExtended = !device.IsExtended;
		}
        void ProcessMessage(MessagePayload notificationMessage)
        {
        }
	}
}
