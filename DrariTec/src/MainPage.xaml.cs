using System;
using System.Linq;
using GalaSoft.MvvmLight.Views;
using BrireTo.SDK.VelveDor.Base;
using BrireTo.SDK.VelveDor.Interface;
using BrireTo.SDK.VelveDor.Utilities;
using BrireTo.SDK.VelveDor.ViewModels;
using DrariTec.Utilities;
using DrariTec.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrariTec
{
    /// <summary>
    /// The app's main page: its first tab is a navigation page that shows the device panel and
    /// leads to the settings and add-meter pages.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : TabbedPage
    {
        private readonly INavigationService _navigationService;

        public MainPage(MainPageViewModel viewModel, DevicePanelViewModelMobile devicePanelViewModel, INavigationService navigationService)
        {
            InitializeComponent();
            BindingContext = devicePanelViewModel;
            _navigationService = navigationService;
            (navigationService as NavigationService)?.Initialize(navigation);
            viewModel.devicePanelViewModel = devicePanelViewModel;
            viewModel._navigationService = navigationService;
            devicePanelViewModel.FlatTabHeaderList.CollectionChanged += (s, e) => ShowTree();
            devicePanelViewModel.deviceItemsInternal.CollectionChanged += (s, e) => ShowTree();
            ShowTree();
        }

        private bool _treeQueued;

        /// <summary>
        /// The device list shows the panel's tree: each collection, then its meters, a meter by
        /// its row (name and status) when it has one. Built once for a run of changes.
        /// </summary>
        private void ShowTree()
        {
            if (_treeQueued)
                return;
            _treeQueued = true;
            Device.BeginInvokeOnMainThread(() =>
            {
                _treeQueued = false;
                var panel = (DevicePanelViewModel)BindingContext;
                var rows = panel.deviceItemsInternal.ToList();
                devices.ItemsSource = panel.FlatTabHeaderList.Select(tab => tab is IMeterViewModel
                    ? rows.LastOrDefault(r => r.Entry?.Id == tab.Id) ?? (object)tab
                    : tab).ToList();
            });
        }

        void Settings_Clicked(object sender, EventArgs e)
        {
            _navigationService.NavigateTo(ViewData.ViewNames.VwSettings);
        }

        void AddMeter_Clicked(object sender, EventArgs e)
        {
            _navigationService.NavigateTo(ViewData.ViewNames.VwAddMeter);
        }

        /// <summary>
        /// A meter's row opens the page of its kind, showing that meter; a device item without a
        /// meter opens the page it names; another row of the tree is the panel's selected device:
        /// a meter's "Move to Project" moves it into the collection tapped last.
        /// </summary>
        void Devices_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var panel = (DevicePanelViewModel)BindingContext;
            switch (e.Item is DeviceItemViewModel row && row.Meter != null ? row.Meter : e.Item)
            {
                case MeterViewModelBase meter:
                    panel.SelectedDevice = meter;
                    DependencyService.Get<IPageService>().PushNewPageAsync(SpartanPageLocator.PageOf(meter));
                    break;
                case DeviceItemViewModel item:
                    DependencyService.Get<IPageService>().PushNewPageAsync(item.PageName);
                    break;
                case ITabViewModel tab:
                    panel.HandleSelectedDevice(tab);
                    break;
            }
        }
    }
}
