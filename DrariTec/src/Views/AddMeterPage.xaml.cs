/*
 * Code-behind for a tabbed page that adds meters through the device panel's initial dialog view
 * model. Lists of known addresses and ports fill its fields. The add button either creates a TCP
 * connection, or creates the item and opens its view. Swipes on the meter list slide an image and
 * delete the swiped meter past a threshold. The swipe-end handler stores the index of the last
 * swiped item in a field that the tap and delete handlers read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GalaSoft.MvvmLight.Ioc;
using BrireTo.SDK.BraviRa.Utilities;
using BrireTo.SDK.LorvaDex;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.VelveDor.ViewModels;
using BrireTo.SDK.VelveDor.ViewModels.Dialogs;
using DrariTec.Utilities;
using Syncfusion.ListView.XForms;
using SwipeStartedEventArgs = Syncfusion.ListView.XForms.SwipeStartedEventArgs;
using SwipeEndedEventArgs = Syncfusion.ListView.XForms.SwipeEndedEventArgs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrariTec.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddMeterPage : TabbedPage
    {
        private DevicePanelViewModel _devicePanelViewModel;
        private ModifyConnectionDialogViewModel _modifyConnectionViewModel;
        private int itemIndex;

        /// <summary>
        /// The panel becomes the binding context before InitializeComponent, so the XAML bindings
        /// resolve against it as they are created. The known lists are filled afterwards because
        /// they look up named controls.
        /// </summary>
        public AddMeterPage (DevicePanelViewModel devicePanelViewModel)
		{
            _devicePanelViewModel = devicePanelViewModel;
            BindingContext = devicePanelViewModel;
            InitializeComponent();
            ShowKnownAddresses();
        }

        /// <summary>
        /// The addresses and ports of the known meters, to pick from.
        /// </summary>
        private void ShowKnownAddresses()
        {
            // Addresses drop empty values and duplicates. Ports are formatted with the invariant
            // culture and deduplicated as strings, so two meters on port 502 show one "502" entry.
            var known = SimpleIoc.Default.GetInstance<KnownMeterReader>().ToList();
            this.FindByName<ListView>("dlgIpAddress").ItemsSource = known.Select(e => e.IpAddress).Where(a => !string.IsNullOrEmpty(a)).Distinct()
                .Select(a => new KnownMeterEntry { Value = a }).ToList();
            this.FindByName<ListView>("dlgPort").ItemsSource = known.Select(e => e.Port.ToString(CultureInfo.InvariantCulture)).Distinct()
                .Select(p => new KnownMeterEntry { Value = p }).ToList();
        }

        private void dlgIpAddress_Changed(object sender, EventArgs args)
        {
            if (args is SelectedItemChangedEventArgs item)
            {
                var entry = (KnownMeterEntry)item.SelectedItem;
                _devicePanelViewModel.initialDialogVM.IpAddress = entry.Value;
            }
        }

        private void dlgPort_Changed(object sender, EventArgs args)
        {
            if (args is SelectedItemChangedEventArgs item)
            {
                var entry = (KnownMeterEntry)item.SelectedItem;
                // The port text came from an int, so it parses back; the value goes straight to
                // the dialog's ConnectionPort.
                _devicePanelViewModel.initialDialogVM.ConnectionPort = int.Parse(entry.Value);
            }
        }

        private void AddMeterClicked(object sender, EventArgs args)
        {
            // A TCP connection goes through the modify-connection dialog view model, which is
            // confirmed at once; the known lists are then refreshed to show the new address. Any
            // other connection type creates the item and pushes the page named by
            // SelectedViewName.
            if (_devicePanelViewModel.initialDialogVM.SelectedConnectionType is "TCP")
            {
                // A port that is not a number never reaches the view model, so it is checked here.
                if (!int.TryParse(this.FindByName<Entry>("port").Text, out _))
                    return;
                _modifyConnectionViewModel = SimpleIoc.Default.GetInstance<ModifyConnectionDialogViewModel>();
                _devicePanelViewModel.initialDialogVM.ModifyConnectionCommand.Execute(_modifyConnectionViewModel);
                _modifyConnectionViewModel.onOk();
                ShowKnownAddresses();
            }
            else
            {
                _devicePanelViewModel.initialDialogVM.CreateItemCommand.Execute(_devicePanelViewModel.initialDialogVM);
                DependencyService.Get<IPageService>().PushNewPageAsync(_devicePanelViewModel.initialDialogVM.SelectedViewName);
            }
        }

        /// <summary>
        /// Resets the swipe image and selects the item at the index recorded by the last swipe end.
        /// </summary>
        private void Show_OnTapped(object sender, EventArgs args)
        {
            var leftImage = this.FindByName<Image>("leftImage");
            var lstView = this.FindByName<SfListView>("lstView");
            if (leftImage != null)
                leftImage.TranslationX = 0;
            if (lstView != null)
                lstView.SelectedItem = lstView.DataSource.DisplayItems[itemIndex];
        }

        private void ListView_SwipeStarted(object sender, SwipeStartedEventArgs e)
        {
            var leftImage = this.FindByName<Image>("leftImage");
            var delCommand = this.FindByName<View>("delCommand");
            if (e.SwipeDirection == SwipeDirection.Left)
            {
                if (delCommand != null)
                    delCommand.BackgroundColor = Color.Red;
                // The step is 7 on Android, 10 on iOS and 0 elsewhere. The image moves by one less
                // than the step, and only while width minus step is below TranslationX plus step
                // minus 1. For example, with width 20 on Android, it moves only once TranslationX
                // is above 7.
                double translationX = Device.RuntimePlatform == Device.Android ? 7 : Device.RuntimePlatform == Device.iOS ? 10 : 0;
                if (leftImage != null && leftImage.Width - translationX < leftImage.TranslationX + translationX - 1)
                    leftImage.TranslationX += translationX - 1;
            }
        }

        private void ListView_SwipeEnded(object sender, SwipeEndedEventArgs e)
        {
            var leftImage = this.FindByName<Image>("leftImage");
            if (leftImage != null)
                leftImage.TranslationX = 0;
            if (e != null)
            {
                itemIndex = e.ItemIndex;
            }

            // Convert.ToInt32 rounds to the nearest integer, so an offset of 78.4 keeps the item,
            // while 78.6 rounds to 79 and deletes it.
            if (Convert.ToInt32(e.SwipeOffset) > 78)
            {
                Delete();
            }
        }

        private void Delete()
        {
            Report.Log(ReportType.Debug, ReportOptions.ConsoleOnly, "Item Delete requested");

            var lstView = this.FindByName<SfListView>("lstView");
            if (lstView == null)
                return;

            // The item is removed from the panel's internal device list and from the list's
            // displayed items, then the list is told its source changed.
            var meterToRemove = (DeviceItemViewModel)(lstView.DataSource.DisplayItems)[itemIndex];
            _devicePanelViewModel.deviceItemsInternal.RemoveInternal(meterToRemove);

            lstView.DataSource.DisplayItems.RemoveAt(itemIndex);
            lstView.DataSource.NotifyDataSourceChanged();
        }

        private void leftImage_BindingContextChanged(object sender, EventArgs e)
        {
            var image = sender as Image;

            if (image.BindingContext is ImageConnectionState stateImage)
            {
                if (null != stateImage)
                {
                    // The connected image shows only on the projects tab, the disconnected image
                    // only off it, and the logs image only on the logs tab; any other state hides
                    // the image.
                    image.IsVisible = stateImage switch
                    {
                        ImageConnectionState.Connected => _devicePanelViewModel.IsProjectsTabActive,
                        ImageConnectionState.Disconnected => !_devicePanelViewModel.IsProjectsTabActive,
                        ImageConnectionState.Logs => _devicePanelViewModel.IsLogsTabActive,
                        _ => false,
                    };
                }
            }
        }

        private void CancelClicked(object sender, EventArgs args)
        {
            _devicePanelViewModel.initialDialogVM.CancelCommand.Execute(_devicePanelViewModel.initialDialogVM);
        }

        /// <summary>
        /// Orders integers before other strings. Two integers compare numerically, an integer sorts
        /// before any non-integer, and two non-integers compare with string.Compare. For example,
        /// "9" sorts before "10", and "10" before "abc".
        /// </summary>
        public class SemiNumericComparer : IComparer<string>
        {
            public int Compare(string s1, string s2)
            {
                const int S1GreaterThanS2 = 1;
                const int S1LessThanS2 = -1;

                var isNumberX = int.TryParse(s1, out var xVal);
                var isNumberY = int.TryParse(s2, out var yVal);

                var result = S1GreaterThanS2;
                if (isNumberX && isNumberY)
                {
                    result = xVal.CompareTo(yVal);
                }
                else if (isNumberX)
                {
                    result = S1LessThanS2;
                }
                else if (isNumberY)
                {
                    result = S1GreaterThanS2;
                }
                else
                    result = string.Compare(s1, s2);

                return result;
            }
        }
    }
}
