using System;
using BrireTo.SDK.VelveDor;
using BrireTo.SDK.VelveDor.ViewModels;
using Xamarin.Forms.Xaml;

namespace DrariTec.Views
{
    /// <summary>
    /// A dosimeter (M730, Mx21), with the panel's push of a settings file to the meters.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DosimeterPage : MeterPage
    {
        private readonly M730MeterViewModel _meter;

        public DosimeterPage(M730MeterViewModel meter)
            : base(meter)
        {
            _meter = meter;
            InitializeComponent();
        }

        void PushSettings_Clicked(object sender, EventArgs e) =>
            IoC.Get<DevicePanelViewModel>()?.PushSettingsCommand.Execute(_meter);
    }
}
