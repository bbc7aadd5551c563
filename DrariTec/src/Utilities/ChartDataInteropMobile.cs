using BrireTo.SDK.LorvaDex.Base;
using BrireTo.SDK.LorvaDex.Utilities;
using Xamarin.Forms;

namespace DrariTec.Utilities
{
    public class ChartDataInteropMobile : ChartDataInteropBase
    {
        public ChartDataInteropMobile(int blockSize) : base(blockSize)
        {
        }

        /// <summary>
        /// Script calls may come from any thread, so they are run on the UI thread, in the web view
        /// of the chart page shown (inside the main page's tabs and navigation, or over it).
        /// </summary>
        protected override void ExecuteScriptAsync(string script)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                var main = Application.Current.MainPage;
                var chart = Shown(main.Navigation.ModalStack.Count > 0 ? main.Navigation.ModalStack[main.Navigation.ModalStack.Count - 1] : main);
                chart?.WebViewControl.ExecuteJavascript(script);
            });
        }

        private static ChartPage Shown(Page page)
        {
            switch (page)
            {
                case ChartPage chart: return chart;
                case NavigationPage navigation: return Shown(navigation.CurrentPage);
                case TabbedPage tabs: return Shown(tabs.CurrentPage);
                default: return null;
            }
        }
    }
}
