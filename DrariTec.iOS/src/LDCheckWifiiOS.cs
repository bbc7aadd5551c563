using Foundation;
using DrariTec.Utilities;
using ObjCRuntime;

[assembly: Xamarin.Forms.Dependency(typeof(DrariTec.iOS.LDCheckWifiiOS))]
namespace DrariTec.iOS
{
	public class LDCheckWifiiOS : ILDCheckConnectivity
	{
		/// <summary>
		/// Opens ios Phone Location Settings Window
		/// </summary>
		public void OpenLocationSettings()
		{
			// Both methods use the app's own Settings URL, so they open the same page.
			var url = NSUrl.FromString(UIKit.UIApplication.OpenSettingsUrlString);
			// When CanOpenUrl is false, nothing opens and no error is reported.
			if (UIKit.UIApplication.SharedApplication.CanOpenUrl(url))
			{
				UIKit.UIApplication.SharedApplication.OpenUrl(url);
			}
		}
 
		/// <summary>
		/// Open Wireless Data Cellular Network Panel 
		/// </summary>
		public void OpenWirelessDataSettings()
		{
			var url = NSUrl.FromString(UIKit.UIApplication.OpenSettingsUrlString);
			if (UIKit.UIApplication.SharedApplication.CanOpenUrl(url))
			{
				UIKit.UIApplication.SharedApplication.OpenUrl(url);
			}
		}
	}
}
