using BrireTo.SDK.VelveDor.Services;
using Xamarin.Forms;
using BrireTo.SDK.VelveDor.ViewModels;

namespace DrariTec.Utilities
{
    /// <summary>
    /// Gives access to dialog setup before any dialog is shown.
    /// </summary>
    public class DialogViewService : Page
    {

        /// <summary>
        /// Must run once at startup, before the dialog service is used.
        /// </summary>
        public static void InitializeDialogs()
        {
            DialogHostService.Instance.InitDialogs();
        }
    }
}
