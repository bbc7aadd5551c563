using System;
using DrariTec.ViewModels;

using Foundation;
using LDCore;
using DrariTec.Utilities;
using UIKit;
using Xamarin.Forms;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using DrariTec.Models;
using System.Globalization;
using Syncfusion.SfListView.XForms.iOS;
using System.Runtime.CompilerServices;
using WebKit;

namespace DrariTec.iOS
{
	// The UIApplicationDelegate for the application. This class is responsible for launching the
	// User Interface of the application, as well as listening (and optionally responding) to application events from iOS.
	[Foundation.Register("AppDelegate")]
	public class AppDelegate : Xamarin.Forms.Platform.iOS.FormsApplicationDelegate
	{
		/// <summary>
		///To fix the crash, if you have a feature that uses the Thai Calendar (Buddhist calendar) in iOS 14, to which there is no workaround, you can:
		///
		///Check the version of the device’s operating system
		///If the device-calendar is Thai Buddhist, and its version is 14.0, replace it with the regular Gregorian calendar .
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static void InitThaiCalendarCrashFix()
		{
			// CheckSystemVersion(14, 0) is true for 14.0 and every later version, so the swap runs
			// on all of them whenever the calendar is Thai Buddhist.
			if (UIDevice.CurrentDevice.CheckSystemVersion(14, 0))

				if (CultureInfo.CurrentCulture.DateTimeFormat.Calendar.ToString().Contains("ThaiBuddhist"))
				{
					var uiCultureName = CultureInfo.CurrentUICulture.Name;
					// A fresh culture is built because the current one may be read-only. Note that
					// it takes the UI culture's name, so region formatting follows the UI
					// language.
					var cultureInfo = new CultureInfo(uiCultureName);
					cultureInfo.DateTimeFormat.Calendar = new GregorianCalendar();
					CultureInfo.CurrentCulture = cultureInfo;
					// Both cultures get the same instance, so formatting and resources agree on
					// the Gregorian calendar.
					CultureInfo.CurrentUICulture = cultureInfo;
				}
		}

		/// <summary>
		/// An empty override writes nothing into the restoration archive.
		/// </summary>
		public override void WillEncodeRestorableState(UIApplication application, NSCoder coder)
		{

		}
	}
}
