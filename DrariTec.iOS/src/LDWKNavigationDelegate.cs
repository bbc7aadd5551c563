/*
 * Handles navigation events for the web view and lets the user decide on server certificates that
 * the system does not trust. When a server-trust challenge fails evaluation, an alert shows the
 * leaf certificate's summary. Accepting adds the host and the DER bytes to App.CertsQueue and
 * answers with a credential for that trust. Declining cancels the challenge. Every other challenge
 * gets default handling.
 */
using DrariTec.Utilities;
using Xamarin.Forms;
using Xamarin.Forms.Platform.iOS;
using System;
using Foundation;
using CoreFoundation;
using AuthenticationServices;
using BrireTo.SDK.LorvaDex.Services;
using Newtonsoft.Json;
using BrireTo.SDK.LorvaDex.Utilities;
using System.Runtime.CompilerServices;
using UIKit;
using Security;
using System.Net.Http;

namespace DrariTec.iOS
{
	public class LDWKNavigationDelegate :
			WebKit.WKNavigationDelegate
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void DidFinishNavigation(WebKit.WKWebView webView, WebKit.WKNavigation navigation)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void DidReceiveAuthenticationChallenge(WebKit.WKWebView webView, NSUrlAuthenticationChallenge challenge, Action<NSUrlSessionAuthChallengeDisposition, NSUrlCredential> completionHandler)
		{
			// Private function to break-up each dialog prompt box listing each certificate
			void ShowDialogBox()
			{
				// This is not trustable certificate. 
				SecTrust serverTrust = challenge.ProtectionSpace.ServerSecTrust;
				// Index 0 of the trust chain is the server's own certificate.
				SecCertificate serverCertificate = serverTrust[0];
				var certs = App.CertsQueue;
				var encoded = serverCertificate.DerData.ToArray();
				var cred = new NSUrlCredential(serverTrust);

				UIAlertController alert = UIAlertController.Create(
					"Trust this Certificate",
					"Certificate info: " + serverCertificate.SubjectSummary,
					UIAlertControllerStyle.Alert
				// default of UIAlertControllerStyle. ActionSheet or Alert
				);

				alert.AddAction(UIAlertAction.Create(
					"No!", UIAlertActionStyle.Default,
					delegate (UIAlertAction action)
					{
							// The completion handler must be called exactly once, and each button
							// calls it once.
							completionHandler(NSUrlSessionAuthChallengeDisposition.CancelAuthenticationChallenge, null);
					}
				));
				alert.AddAction(UIAlertAction.Create(
					"Yes!", UIAlertActionStyle.Default,
					(action) =>
					{
						certs.Add(new TrustedCert { Domain = challenge.ProtectionSpace.Host, encoded = encoded });
						completionHandler(NSUrlSessionAuthChallengeDisposition.UseCredential, cred);
					}
				));
				// Presented on the key window's root controller, and the challenge stays pending
				// until a button is tapped.
				UIApplication.SharedApplication.KeyWindow.RootViewController.PresentViewController(alert, true, null);
			}

			// Only ask the user when the system does not trust the server certificate
			if (challenge.ProtectionSpace.AuthenticationMethod == "NSURLAuthenticationMethodServerTrust"
				&& challenge.ProtectionSpace.ServerSecTrust != null
				&& !challenge.ProtectionSpace.ServerSecTrust.Evaluate(out NSError trustError))
			{
				ShowDialogBox();
				return;
			}

			// Trusted certificates and other authentication methods reach this line and get
			// WebKit's usual behavior.
			completionHandler(NSUrlSessionAuthChallengeDisposition.PerformDefaultHandling, null);
		}
	}

}
