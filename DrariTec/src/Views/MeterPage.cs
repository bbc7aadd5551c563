using System;
using BrireTo.SDK.VelveDor.Base;
using Xamarin.Forms;

namespace DrariTec.Views
{
    /// <summary>
    /// A page that shows one meter: the meter's view model is its binding context, and it is
    /// active (its status followed) while the page shows.
    /// </summary>
    public class MeterPage : ContentPage
    {
        private readonly MeterViewModelBase _meter;
        private IDisposable _activation;

        public MeterPage(MeterViewModelBase meter)
        {
            _meter = meter;
            BindingContext = meter;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            _activation = _meter?.Activator.Activate();
        }

        protected override void OnDisappearing()
        {
            _activation?.Dispose();
            _activation = null;
            base.OnDisappearing();
        }
    }
}
