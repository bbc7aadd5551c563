using System;
using System.Linq;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.VelveDor.ViewModels;
using DrariTec.Utilities;
using DrariTec.ViewModels;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrariTec.Views
{
    /// <summary>
    /// The records of the current project, with the numbers of the one open and the playback of its
    /// sound records; the main page's view model opens the newest, and a tapped record is opened
    /// the same way.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OpenFilesPage : ContentPage
    {
        public OpenFilesPage(DevicePanelViewModel devicePanelViewModel)
        {
            InitializeComponent();
            BindingContext = devicePanelViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            var open = SimpleIoc.Default.GetInstance<OpenFivesPlotViewModel>().Files;
            numbers.Text = string.Join("\n", open
                .Select(file => file._mobileFileHandler.Summary?.Replace("\r", string.Empty).TrimEnd('\n')));
            ShowSound(open.FirstOrDefault());
        }

        private SpartanFileViewModel _soundOf;

        /// <summary>
        /// The playback controls of the Spartan file open, one bridge for each file's view model.
        /// </summary>
        private void ShowSound(SpartanFileViewModel file)
        {
            if (file != _soundOf)
            {
                _soundOf = file;
                sound.BindingContext = null;
                recordings.ItemsSource = file?.CurrentFile?.SoundRecords.ToList();
                sound.BindingContext = file?.CurrentFile == null ? null : new MobileAudioPlayerBridge(file);
            }
            sound.IsVisible = sound.BindingContext != null;
        }

        void Play_Clicked(object sender, EventArgs e) => (sound.BindingContext as MobileAudioPlayerBridge)?.Play();

        void Pause_Clicked(object sender, EventArgs e) => (sound.BindingContext as MobileAudioPlayerBridge)?.Pause();

        void Stop_Clicked(object sender, EventArgs e) => (sound.BindingContext as MobileAudioPlayerBridge)?.Stop();

        void Files_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item is ILDRecord record)
                SimpleIoc.Default.GetInstance<MainPageViewModel>().OpenRecord(record);
        }

        void Chart_Clicked(object sender, EventArgs e)
        {
            SimpleIoc.Default.GetInstance<INavigationService>().NavigateTo(ViewData.ViewNames.VwChart);
        }
    }
}
