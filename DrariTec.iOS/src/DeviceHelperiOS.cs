using DrariTec.Utilities;
using Foundation;
using UIKit;
using Xamarin.Forms;
using CoreFoundation;
using CoreGraphics;
using System.Runtime.CompilerServices;

[assembly: Xamarin.Forms.Dependency(typeof(DrariTec.iOS.DeviceHelperiOS))]
[assembly: Xamarin.Forms.Dependency(typeof(DrariTec.iOS.DeviceOrientationiOS))]
namespace DrariTec.iOS
{
	/// <summary>
	/// Dependency Service to perform native platform checks on whether 
	/// or not a device is a tablet. This then allows us to determine
	/// which UI Class we determine to pass to our LDWebView
	/// </summary>
	public class DeviceHelperiOS : IDeviceHelper
	{
		/// <summary>
		/// DependencyService creates this from the assembly attribute, so it needs a public
		/// parameterless constructor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DeviceHelperiOS()
		{
		}
	}

		/// <summary>
		/// Dependency Service enabling us to ensure our app
		/// only allows landscape in app environment
		/// </summary>
		public class DeviceOrientationiOS : IDeviceOrientation
	{
		/// <summary>
		/// Registered by the second assembly attribute, so it also needs a public parameterless
		/// constructor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DeviceOrientationiOS()
		{
		}
	}
}
