/*
 * Registers HttpClientFactoryiOS with the Xamarin.Forms DependencyService as the iOS
 * IHttpClientFactory, so shared code that resolves that interface gets an instance from this
 * parameterless constructor.
 */
using Foundation;
using BrireTo.SDK.LorvaDex.Interface;
using Newtonsoft.Json;
using System.Net.Http;
using UIKit;
using Xamarin.Forms;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using System.Runtime.CompilerServices;

[assembly: Xamarin.Forms.Dependency(typeof(DrariTec.iOS.HttpClientFactoryiOS))]
namespace DrariTec.iOS
{
	public class HttpClientFactoryiOS : IHttpClientFactory
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HttpClientFactoryiOS()
		{
		}
	}
}
