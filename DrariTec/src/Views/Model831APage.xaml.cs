using BrireTo.SDK.VelveDor.ViewModels;
using Xamarin.Forms.Xaml;

namespace DrariTec.Views
{
    /// <summary>
    /// A model 831A sound level meter.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Model831APage : MeterPage
    {
        public Model831APage(GeneralMeterViewModel meter)
            : base(meter)
        {
            InitializeComponent();
        }
    }
}
