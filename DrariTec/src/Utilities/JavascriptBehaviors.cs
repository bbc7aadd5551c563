using System;
using Xamarin.Forms;

namespace DrariTec.Utilities
{
    /// <summary>
    /// An object the web view offers to its page's scripts under a name; the platform renderer
    /// reads the web view's behaviours to inject it.
    /// </summary>
    public class JavascriptBehavior : Behavior<View>
    {
        public JavascriptBehavior(string name, object target)
        {
            Name = name;
            Target = target;
        }

        public string Name { get; }

        public object Target { get; }
    }

    /// <summary>
    /// A script function of the page that the app calls back: once attached to a web view, the
    /// registered callback runs the function with its argument in that view.
    /// </summary>
    public class JavascriptCallbackBehavior : Behavior<HybridWebView>
    {
        private readonly Action<Action<string>> _register;

        public JavascriptCallbackBehavior(string function, Action<Action<string>> register)
        {
            Function = function;
            _register = register;
        }

        public string Function { get; }

        protected override void OnAttachedTo(HybridWebView view)
        {
            base.OnAttachedTo(view);
            _register(argument => view.ExecuteJavascript($"{Function}({Newtonsoft.Json.JsonConvert.SerializeObject(argument)})"));
        }
    }
}
