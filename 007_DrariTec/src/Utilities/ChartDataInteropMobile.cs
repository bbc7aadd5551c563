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
        /// Script calls may come from any thread, so they are run on the UI thread. This assumes
        /// the main page is a ChartPage.
        /// </summary>
        protected override void ExecuteScriptAsync(string script)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                ((ChartPage)Application.Current.MainPage).WebViewControl.ExecuteJavascript(script);
            });
        }
    }
}
