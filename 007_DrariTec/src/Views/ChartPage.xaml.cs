using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.ObviRa.Home;
using GalaSoft.MvvmLight.Ioc;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrariTec.Utilities
{
    /// <summary>
    /// Shows the measurement charts in the app's web view; chart scripts run in it.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChartPage : ContentPage
    {
        public ChartPage()
        {
            InitializeComponent();
            webView.RegisterAction(OnScriptMessage);
        }

        public HybridWebView WebViewControl => webView;

        /// <summary>
        /// A message the page's script posted: a JSON object whose "message" names it (one of
        /// Messages) and whose other keys are its info; each goes to the app's service for it.
        /// </summary>
        void OnScriptMessage(string data)
        {
            var info = JObject.Parse(data);
            switch (info.Value<string>("message"))
            {
                case Messages.SendEmailWithAttachment:
                    SimpleIoc.Default.GetInstance<ISendEmail>().SendEmailWithAttachment(info);
                    break;
            }
        }
    }
}
