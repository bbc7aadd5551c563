using System;
using System.Reactive.Linq;
using ReactiveUI;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    public partial class SelectableItem
    {
        public SelectableItem()
        {
        }

        /// <summary>
        /// An item showing <paramref name="description"/> for <paramref name="value"/> (an enum
        /// member or a number, kept as <see cref="ItemValue"/> too); <paramref name="onSelected"/>
        /// runs with the value each time the item gets selected.
        /// </summary>
        public SelectableItem(string description, object value, Action<object> onSelected = null)
        {
            _itemDescription = description;
            Value = value;
            _itemValue = value is IConvertible ? Convert.ToInt32(value) : 0;
            if (onSelected != null)
            {
                Changed
                    .Where(e => e.PropertyName == nameof(IsSelected) && _isSelected)
                    .Subscribe(_ => onSelected(Value));
            }
        }

        /// <summary>
        /// The value the item stands for.
        /// </summary>
        public object Value { get; }

        public string Description => _itemDescription;

        public bool Selected => _isSelected;
    }
}
