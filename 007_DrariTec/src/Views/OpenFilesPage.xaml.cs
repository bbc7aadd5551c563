using System;
using System.Linq;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.VelveDor.ViewModels;
using DrariTec.ViewModels;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrariTec.Views
{
    /// <summary>
    /// The records of the current project, with the numbers of the one open; the main page's view
    /// model opens the newest, and a tapped record is opened the same way.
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
            numbers.Text = string.Join("\n", SimpleIoc.Default.GetInstance<OpenFivesPlotViewModel>().Files
                .Select(file => file._mobileFileHandler.eModelResponse?.Replace("\r", string.Empty).TrimEnd('\n')));
        }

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
