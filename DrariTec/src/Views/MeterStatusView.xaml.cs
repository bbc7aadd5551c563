using System;
using BrireTo.SDK.VelveDor.Utilities;
using DrariTec.Utilities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrariTec.Views
{
    /// <summary>
    /// What every meter page shows: the meter's status as it reports it, run and stop, and the
    /// way to its files.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MeterStatusView : ContentView
    {
        public MeterStatusView()
        {
            InitializeComponent();
        }

        private void Files_Clicked(object sender, EventArgs e)
        {
            DependencyService.Get<IPageService>().PushNewPageAsync(SpartanPageLocator.DosimeterFilePage);
        }
    }
}
