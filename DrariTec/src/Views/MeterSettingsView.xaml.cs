using System;
using System.Linq;
using System.Threading.Tasks;
using BrireTo.SDK.ObviRa;
using BrireTo.SDK.VelveDor.Base;
using DrariTec.Utilities;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrariTec.Views
{
    /// <summary>
    /// The settings of a meter the app talks to through a <see cref="MobileCommAdapter"/> (a
    /// Bluetooth meter): read them, and change the one picked.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MeterSettingsView : ContentView
    {
        private JObject _settings = new JObject();

        public MeterSettingsView()
        {
            InitializeComponent();
        }

        private MobileCommAdapter Adapter => (BindingContext as MeterViewModelBase)?.Model?.CommAdapter as MobileCommAdapter;

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            IsVisible = Adapter != null;
        }

        private async void Read_Clicked(object sender, EventArgs e) => await ReadAsync();

        private async Task ReadAsync()
        {
            var (read, settings) = await Adapter.SendCommandAndExtract<JObject>(CommConstants.GET_SETTINGS);
            _settings = read && settings != null ? settings : new JObject();
            var picked = setting.SelectedItem as string;
            setting.ItemsSource = _settings.Properties().Select(p => p.Name).ToList();
            setting.SelectedItem = picked;
            ShowValue();
        }

        private void Setting_SelectedIndexChanged(object sender, EventArgs e) => ShowValue();

        private void ShowValue()
        {
            var name = setting.SelectedItem as string;
            settingValue.Text = name == null ? string.Empty : $"{name}: {_settings[name]}";
        }

        private async void Change_Clicked(object sender, EventArgs e)
        {
            if (!(setting.SelectedItem is string name))
                return;

            // The reply is the meter's answer whether it took the value or not, so what it keeps
            // is read again.
            await Adapter.SetSettings(new JObject { [name] = newValue.Text ?? string.Empty });
            await ReadAsync();
        }
    }
}
