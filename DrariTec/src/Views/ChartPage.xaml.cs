using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.ObviRa.Home;
using BrireTo.SDK.VelveDor.ViewModels;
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
        /// Items sent to the page's script in one call.
        /// </summary>
        const int ScriptBlockSize = 1000;

        bool _plotted;

        /// <summary>
        /// The first time the page shows, the time history of each file open for plotting goes to
        /// its web view.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (_plotted)
                return;
            _plotted = true;
            var chartData = new ChartDataInteropMobile(ScriptBlockSize);
            foreach (var file in SimpleIoc.Default.GetInstance<OpenFivesPlotViewModel>().Files)
            {
                if (file.record is SpartanRecord record)
                    new TimeHistoryHelper().PushSpartanTimeHistoryToHtml(record, chartData, false);
            }
        }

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
