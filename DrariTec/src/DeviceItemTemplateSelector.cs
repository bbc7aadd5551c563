using BrireTo.SDK.VelveDor.ViewModels;
using Xamarin.Forms;

namespace DrariTec
{
    /// <summary>
    /// Holds one template per kind of list item. The templates are supplied from XAML through the
    /// setters.
    /// </summary>
    public class DeviceItemTemplateSelector : DataTemplateSelector
    {
        private DataTemplate collectionItemTemplate;
        private DataTemplate bleMeterItemTemplate;
        private DataTemplate m831CMeterItemTemplate;
        private DataTemplate sLMLegacyMeterItemTemplate;
        private DataTemplate projectItemTemplate;

        public DataTemplate CollectionItemTemplate
        {
            set => collectionItemTemplate = value;
        }

        /// <summary>
        /// The template of a Bluetooth (BLE) meter's row.
        /// </summary>
        public DataTemplate BLEMeterItemTemplate
        {
            set => bleMeterItemTemplate = value;
        }

        public DataTemplate M831CMeterItemTemplate
        {
            set => m831CMeterItemTemplate = value;
        }

        public DataTemplate SLMLegacyMeterItemTemplate
        {
            set => sLMLegacyMeterItemTemplate = value;
        }

        public DataTemplate ProjectItemTemplate
        {
            set => projectItemTemplate = value;
        }

        /// <summary>
        /// Projects and collections get their own rows; a meter gets the row of its kind: the 831C,
        /// a Bluetooth meter (a device item or a meter over a Bluetooth connection), else the SLM row.
        /// </summary>
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            switch (item)
            {
                case ProjectTabViewModel _:
                    return projectItemTemplate;
                case CollectionTabViewModel _:
                    return collectionItemTemplate;
                case M831CMeterViewModel _:
                    return m831CMeterItemTemplate;
                case DeviceItemViewModel device when device.ConnectionType == "BLE":
                case BrireTo.SDK.VelveDor.Base.MeterViewModelBase meter when meter.Model?.Connection is BrireTo.SDK.ObviRa.Abstract.BLEConnection:
                    return bleMeterItemTemplate;
                default:
                    return sLMLegacyMeterItemTemplate;
            }
        }
    }
}
