/*
 * Registers BaseURL_iOS with the Xamarin.Forms DependencyService as the iOS IBaseURL, built by its
 * parameterless constructor.
 */
using Foundation;
using System.Runtime.CompilerServices;
using UIKit;

[assembly: Xamarin.Forms.Dependency(typeof(DrariTec.iOS.BaseURL_iOS))]
namespace DrariTec.iOS
{
	class BaseURL_iOS : DrariTec.Utilities.IBaseURL
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public BaseURL_iOS()
		{
		}
	}
}
