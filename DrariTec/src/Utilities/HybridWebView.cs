/*
 * A Xamarin.Forms view that carries web view wiring as events and behaviours for the platform to
 * act on. Scripts to run go out through EvaluateJavascript and page loads through PageLoaded.
 * Script messages come back through InvokeAction to the one registered callback.
 */
using System;
using Xamarin.Forms;
using BrireTo.SDK.LorvaDex.Utilities;

namespace DrariTec.Utilities
{
    public class HybridWebView : View
    {
        public event EventHandler PageLoaded;
        public string Uri { set; get; }
        string _domainString;
        public string DomainString
        {
            set
            {
                var tempIndex = value.IndexOf(":");
                _domainString = value.Substring(tempIndex+3);
            }
        }

        public void InjectObjectIntoJavascript(string name, object target)
        {
            base.Behaviors.Add(new JavascriptBehavior(name, target));

        }
        public void PageLoadedFinished()
        {
            PageLoaded?.Invoke(this, new EventArgs());
        }
        public void ExecuteJavascript(string script)
        {
            EvaluateJavascript?.Invoke(this, script);
        }
        public event EventHandler<string> EvaluateJavascript;
        public string JavascriptFunction
        {
            set
            {
                // Each assignment adds a new behaviour rather than replacing one, and hands it
                // RegisterAction.
                base.Behaviors.Add(new JavascriptCallbackBehavior(value, RegisterAction));
            }
        }
        Action<string> _callback;

        /// <summary>
        /// Only one callback is kept; a later registration replaces it, and Cleanup clears it so
        /// the invoke methods then do nothing.
        /// </summary>
        public void RegisterAction(Action<string> callback)
        {
            _callback = callback;
        }
        public void Render(bool isLandscape)
        {
         

        }
        public void Cleanup()
        {
            _callback = null;
        }
        public void InvokeDirectAction()
        {
            _callback?.Invoke("Direct Invoke");
        }
        /// <summary>
        /// A message that the page's script posted, handed on by the platform to the registered
        /// action.
        /// </summary>
        public void InvokeAction(string data)
        {
            _callback?.Invoke(data);
        }

        class MobileBridge : JavascriptBridgeBase
        {
            WeakReference<HybridWebView> refHybridWebView;
            public MobileBridge(HybridWebView parent)
                : base(parent)
            {
                // The bridge holds the view weakly, so it does not keep the view alive; once the
                // view is collected, scripts are dropped and the task still completes.
                refHybridWebView = new WeakReference<HybridWebView>(parent);

            }

            /// <summary>
            /// Hands the script to the web view while it is still alive.
            /// </summary>
            protected override System.Threading.Tasks.Task EvaluateScript(string script)
            {
                if (refHybridWebView.TryGetTarget(out var view))
                    view.ExecuteJavascript(script);
                return System.Threading.Tasks.Task.CompletedTask;
            }

        }

     
    }
}
