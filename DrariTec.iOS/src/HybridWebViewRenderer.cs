/*
 * Renders a HybridWebView as a WKWebView and passes messages both ways between page JavaScript and
 * C#. Attaching an element builds a content controller that injects invokeCSharpAction and
 * registers this renderer as the invokeAction handler, sets scheme handlers chosen from the Uri,
 * and loads that Uri. Posted messages reach Element.InvokeAction, and the element's
 * EvaluateJavascript event runs script in the page. Detaching undoes the hookup through the shared
 * userController field.
 */
using System;
using System.Threading.Tasks;
using WebKit;
using DrariTec.Utilities;
using DrariTec.iOS;
using Foundation;
using UIKit;
using CoreGraphics;
using Xamarin.Forms;
using Xamarin.Forms.Platform.iOS;
using System.Runtime.CompilerServices;

[assembly: ExportRenderer(typeof(HybridWebView), typeof(HybridWebViewRenderer))]
namespace DrariTec.iOS
{
	public class HybridWebViewRenderer : ViewRenderer<HybridWebView, WKWebView>, IWKScriptMessageHandler
	{
		/// <summary>
		/// The injected function posts to the handler named invokeAction, which must match the name
		/// added and removed below.
		/// </summary>
		const string JavaScriptFunction = "function invokeCSharpAction(data){window.webkit.messageHandlers.invokeAction.postMessage(data);}";
		WKUserContentController userController;

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnElementChanged(ElementChangedEventArgs<HybridWebView> e)
		{
			base.OnElementChanged(e);

			if (e.OldElement != null)
			{
				// Uses the controller created when this old element was attached.
				userController.RemoveAllUserScripts();
				userController.RemoveScriptMessageHandler("invokeAction");
				var hybridWebView = e.OldElement as HybridWebView;
				hybridWebView.EvaluateJavascript -= EvaluateJavascript;
				hybridWebView.Cleanup();				
			}

			if (e.NewElement != null)
			{
				userController = new WKUserContentController();
				var script = new WKUserScript((NSString)JavaScriptFunction, WKUserScriptInjectionTime.AtDocumentEnd, false);
				userController.AddUserScript(script);
				userController.AddScriptMessageHandler(this, "invokeAction");

				var config = new WKWebViewConfiguration { UserContentController = userController };
				// iOS 13 
				if (UIDevice.CurrentDevice.CheckSystemVersion(13, 0))
				{
					config.DefaultWebpagePreferences.PreferredContentMode = WKContentMode.Mobile;
				}

				var handler = new LDCustomSchemeHandler();

				// A handler is set only for the scheme the start Uri uses, compared
				// case-insensitively. For example, RuntimePlatform "iOS" gives the scheme
				// "iOS-app". Handlers must be on the configuration before the WKWebView is
				// created.
				if (e.NewElement.Uri.StartsWith("ldcustom", StringComparison.OrdinalIgnoreCase))
					config.SetUrlSchemeHandler(handler, "ldcustom");

				if (e.NewElement.Uri.StartsWith(Xamarin.Forms.Device.RuntimePlatform + "-app", StringComparison.OrdinalIgnoreCase))
					config.SetUrlSchemeHandler(handler, Xamarin.Forms.Device.RuntimePlatform + "-app");

				// Native code to execute after Web Control is Created
				var webView = new WKWebView(Frame, config);
				webView.NavigationDelegate = new LDWKNavigationDelegate();
				webView.UIDelegate = new LDWKUIDelegate(webView);

				// Call Orientation Event when on Filings Screen
				var navUrl = App.BaseURL + "app#/secfilings";
				if (string.Equals(e.NewElement.Uri, navUrl, StringComparison.OrdinalIgnoreCase))
				{
					// By the time this fires, SetNativeControl below has set Control, which
					// ReRenderIosWebview reads.
					Task.Delay(150).ContinueWith(t => ReRenderIosWebview(true));
				}

				SetNativeControl(webView);
			}

			if (e.NewElement != null)
			{
				if (Control != null)
				{
					// Runs after SetNativeControl, so Control is the new web view.
					Control.LoadRequest(new NSUrlRequest(new NSUrl(Element.Uri)));
				}
				Element.EvaluateJavascript += EvaluateJavascript;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReRenderIosWebview(bool isLandscape)
		{
			//IOS MESSED UP with UIControl: hacky webview rerender 
			//to fix it when user changes the device orentation:
			if (isLandscape)
			{
				nfloat viewWidth = Control.Frame.Width;
				nfloat viewHeight = Control.Frame.Height;
				// Shrinking the frame by one point and restoring it forces a new layout. For
				// example, 1024x768 becomes 1024x767 and then 1024x768 again.
				Control.Frame = new CGRect(Control.Frame.X, Control.Frame.Y, viewWidth, viewHeight - 1);
				Control.Frame = new CGRect(Control.Frame.X, Control.Frame.Y, viewWidth, viewHeight);

				try
				{
					// If a cast fails it yields null and the next member access throws. The catch
					// only logs this, and the frame change is already applied.
					var nav = Xamarin.Forms.Application.Current.MainPage as MasterDetailPage;

					var root = nav.Master as ContentPage;

					var rootLayout = root.Content as Xamarin.Forms.Layout;

					rootLayout.ForceLayout();
				}
				catch (System.Exception exRootPatch)
				{
					Console.WriteLine(exRootPatch);

				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void DidReceiveScriptMessage(WKUserContentController userContentController, WKScriptMessage message)
		{
			Element.InvokeAction(message.Body.ToString());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		void EvaluateJavascript(object sender, string script)
		{
			// The handler's first argument, the script result, is logged, and the error argument
			// is ignored.
			Control.EvaluateJavaScript(new NSString(script), (e, _) => { Console.WriteLine(e); });
		}
	}
}
