using Foundation;
using DrariTec.Utilities;
using System;
using System.IO;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using WebKit;

namespace DrariTec.iOS
{
	public partial class LDCustomSchemeHandler : NSObject, IWKUrlSchemeHandler
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Export("webView:startURLSchemeTask:")]
		public void StartUrlSchemeTask(WKWebView webView, IWKUrlSchemeTask urlSchemeTask)
		{
			var requestUri = urlSchemeTask.Request.Url.AbsoluteString;

			// Return ldcustomapp files if not in debug mode
			// if in debug mode, just do the full on filebase call:
            #if !DEBUG
			if (requestUri.StartsWith("ldcustomapp:", StringComparison.OrdinalIgnoreCase)
				|| requestUri.StartsWith("ios-app:", StringComparison.OrdinalIgnoreCase)
			   )
            #else
            if ( (requestUri.StartsWith("ldcustomapp:", StringComparison.OrdinalIgnoreCase)
			     && !requestUri.EndsWith("secodmytickets")
			     && !requestUri.EndsWith("diary"))
				|| requestUri.StartsWith("ios-app:", StringComparison.OrdinalIgnoreCase)
				|| (requestUri.StartsWith("ldcustomtest", StringComparison.OrdinalIgnoreCase)
				|| requestUri.EndsWith("lib/jquery/jquery.min.map", StringComparison.OrdinalIgnoreCase)
				|| requestUri.EndsWith("lib/phonegap/js/phonegap.js", StringComparison.OrdinalIgnoreCase)
				|| requestUri.EndsWith("lib/test/load-test.js", StringComparison.OrdinalIgnoreCase)))
            #endif
			 {
				Console.WriteLine("Custom Scheme: " + requestUri);
				var filePath = requestUri.Replace("ldcustomapp", "ios-app").Replace("ldcustomtest://localhost/homez/mobile/AtlasSite", "").Replace("ios-app",".");
				Console.WriteLine("File Path: " + filePath);
				if (HasParentSegment(filePath))
				{
					urlSchemeTask.DidFailWithError(new NSError(NSError.NSUrlErrorDomain, (nint)(long)NSUrlError.NoPermissionsToReadFile));
					return;
				}
				NSData data;

				// Use UIImage.FromBundle, which automagically handles 
				//  and @@x.png resolution for us:
				if (filePath.EndsWith(".png") || filePath.EndsWith(".jpg") || filePath.EndsWith(".gif"))
				{
					var dir = Path.GetDirectoryName(filePath);
					var file = Path.GetFileNameWithoutExtension(filePath);
					var ext = Path.GetExtension(filePath);
					var resource = UIKit.UIImage.FromBundle(Path.Combine(dir, file + ext));
					data = resource?.AsPNG();
				}
				else
				{
					data = NSData.FromFile(filePath);
				}
				if (data == null)
				{
					urlSchemeTask.DidFailWithError(new NSError(NSError.NSUrlErrorDomain, (nint)(long)NSUrlError.FileDoesNotExist));
					return;
				}
				var mimeType = MyGetMimeType(filePath);
				NSUrlResponse response = new NSUrlResponse(urlSchemeTask.Request.Url, mimeType, (nint)data.Length, null);
				urlSchemeTask.DidReceiveResponse(response);
				urlSchemeTask.DidReceiveData(data);
				urlSchemeTask.DidFinish();
			}
			else if (requestUri.StartsWith("ldcustomapp:", StringComparison.OrdinalIgnoreCase))
			{		
				Action<NSData, NSUrlResponse, NSError> completionHandler = (data, passThrough, error) => {

					urlSchemeTask.DidReceiveResponse(passThrough);
					urlSchemeTask.DidReceiveData(data);
					urlSchemeTask.DidFinish();
				};
				var filePath = requestUri.Replace("secthis", "secremote").Replace("secothers", "secremote").Replace("secodmy", "secremote");
				if (filePath.EndsWith("membersmydates")
				  || filePath.EndsWith("calendarmydates")
					|| requestUri.EndsWith($"/samwize/mobile/appall", StringComparison.OrdinalIgnoreCase)
				   || requestUri.EndsWith($"/samwize/mobile/appact", StringComparison.OrdinalIgnoreCase))
				{
					filePath = filePath.Replace("ldcustomapp://localhost", App.BaseURL + "app/");
				}
				else
				{
					filePath = filePath.Replace("ldcustomapp://localhost/samwize/mobile/", App.BaseURL + "app/");
				}
				NSUrlRequest passThroughRequest = new NSUrlRequest(new NSUrl(filePath), NSUrlRequestCachePolicy.UseProtocolCachePolicy, 0);
				Task.Run(async () => {
					try
					{
						var returnData = await LDUtility.CallWebUrl(filePath);
						NSData data = NSData.FromString(returnData, NSStringEncoding.UTF8);
						NSUrlResponse passThroughResponse = new NSUrlResponse(passThroughRequest.Url, "text/html", (nint)data.Length, null);
						completionHandler(data, passThroughResponse, null);
					}
					catch (Exception ex)
					{
						Console.WriteLine("Custom Scheme request failed: " + ex.Message);
						urlSchemeTask.DidFailWithError(new NSError(NSError.NSUrlErrorDomain, (nint)(long)NSUrlError.Unknown));
					}
				});
			}
		}

		private static bool HasParentSegment(string path)
		{
			foreach (var segment in path.Split('/', '\\'))
			{
				if (segment == "..")
					return true;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Export("webView:stopURLSchemeTask:")]
		public void StopUrlSchemeTask(WKWebView webView, IWKUrlSchemeTask urlSchemeTask)
		{
		}

	}

}
