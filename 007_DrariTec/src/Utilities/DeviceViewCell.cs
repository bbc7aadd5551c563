using System.IO;
using BrireTo.SDK.LorvaDex;
using BrireTo.SDK.VelveDor.ViewModels;
using DrariTec.ViewModels;
using Xamarin.Forms;

namespace DrariTec.Utilities
{
    // This class was introduced to get around Xamarin.Forms lack of
    // support for event handling on BindingContextChanged for a
    // ViewCell
    public class DeviceViewCell : ViewCell
    {
        /// <summary>
        /// Gives the cell a bindable ParentContext, so it can be bound and a change callback gets
        /// raised.
        /// </summary>
        public static readonly BindableProperty ParentContextProperty =
            BindableProperty.Create(
                nameof(ParentContext),
                typeof(object),
                typeof(DeviceViewCell),
                propertyChanged: OnParentContextPropertyChanged);
  
        public object ParentContext
        {
            set => SetValue(ParentContextProperty, value);
        }

        /// <summary>
        /// Called by the binding system whenever ParentContext changes value.
        /// </summary>
        static void OnParentContextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
        }
    }
}
