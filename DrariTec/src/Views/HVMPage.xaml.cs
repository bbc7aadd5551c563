/*
 * Shows a human vibration meter through a GeneralMeterViewModel, with MeterPage handling its
 * binding and activation.
 */
using BrireTo.SDK.VelveDor.ViewModels;
using Xamarin.Forms.Xaml;

namespace DrariTec.Views
{
    /// <summary>
    /// A human vibration meter (HVM).
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HVMPage : MeterPage
    {
        public HVMPage(GeneralMeterViewModel meter)
            : base(meter)
        {
            InitializeComponent();
        }
    }
}
