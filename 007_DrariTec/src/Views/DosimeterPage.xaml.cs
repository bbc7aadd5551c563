using BrireTo.SDK.VelveDor.ViewModels;
using Xamarin.Forms.Xaml;

namespace DrariTec.Views
{
    /// <summary>
    /// A dosimeter (M730, Mx21).
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DosimeterPage : MeterPage
    {
        public DosimeterPage(M730MeterViewModel meter)
            : base(meter)
        {
            InitializeComponent();
        }
    }
}
