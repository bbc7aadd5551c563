/*
 * Models one entry of a selectable list as a ReactiveUI object whose four values each sit in a
 * backing field written only through its setter.
 */
using ReactiveUI;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    /// <summary>
    /// Each setter raises a change notification only when the value really changes.
    /// </summary>
    public partial class SelectableItem : ReactiveObject
    {
        int _id;
        public int Id
        {
            set => this.RaiseAndSetIfChanged(ref _id, value);
        }

        int _itemValue;
        public int ItemValue
        {
            set => this.RaiseAndSetIfChanged(ref _itemValue, value);
        }

        string _itemDescription;
        public string ItemDescription
        {
            // String text is compared by value, so setting an equal but separate string raises no
            // notification.
            set => this.RaiseAndSetIfChanged(ref _itemDescription, value);
        }

        bool _isSelected;
        public bool IsSelected
        {
            set => this.RaiseAndSetIfChanged(ref _isSelected, value);
        }
    }
}
