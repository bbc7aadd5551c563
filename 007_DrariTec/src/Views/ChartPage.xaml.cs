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
        }

        public HybridWebView WebViewControl => webView;
    }
}
