/*
 * Supplies the WKUIDelegate for the hybrid web view. The renderer creates one for each WKWebView
 * it builds and passes that view in.
 */
using DrariTec.Utilities;
using UIKit;
using WebKit;
using Foundation;
using System.Net.Http;
using BrireTo.SDK.LorvaDex.Services;
using System.Runtime.CompilerServices;
#pragma warning disable CS0169

namespace DrariTec.iOS
{
    public class LDWKUIDelegate : WKUIDelegate
    {
        WKWebView _webView;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LDWKUIDelegate(WKWebView webview)
        {
        }
    }
}
