// Stand-in for Syncfusion's SfListView (Syncfusion is not used here): a small list view of the
// app's own UI framework, a Xamarin.Forms ListView with the members the app calls: the data
// source with its display items, and swipe events carrying the item index and the swipe offset.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.ListView.XForms
{
    public class SwipeStartedEventArgs : EventArgs
    {
        public SwipeStartedEventArgs(int itemIndex, SwipeDirection swipeDirection)
        {
            ItemIndex = itemIndex;
            SwipeDirection = swipeDirection;
        }

        public int ItemIndex { get; }
        public SwipeDirection SwipeDirection { get; }
    }

    public class SwipeEndedEventArgs : EventArgs
    {
        public SwipeEndedEventArgs(int itemIndex, SwipeDirection swipeDirection, double swipeOffset)
        {
            ItemIndex = itemIndex;
            SwipeDirection = swipeDirection;
            SwipeOffset = swipeOffset;
        }

        public int ItemIndex { get; }
        public SwipeDirection SwipeDirection { get; }
        public double SwipeOffset { get; }
    }

    /// <summary>
    /// The items the list shows: its own copy of the list's ItemsSource, taken when first asked
    /// for after the source changed.
    /// </summary>
    public class DataSource
    {
        private readonly SfListView _owner;
        private IList _items;
        private object _source;

        internal DataSource(SfListView owner)
        {
            _owner = owner;
        }

        public IList DisplayItems
        {
            get
            {
                var source = _owner.ItemsSource;
                if (_items == null || (!ReferenceEquals(source, _source) && !ReferenceEquals(source, _items)))
                {
                    _source = source;
                    _items = new ObservableCollection<object>((source ?? new object[0]).Cast<object>());
                }
                return _items;
            }
        }

        /// <summary>
        /// Shows the display items again after they were changed in place.
        /// </summary>
        public void NotifyDataSourceChanged()
        {
            var items = DisplayItems;
            _owner.ItemsSource = null;
            _owner.ItemsSource = items;
        }
    }

    public class SfListView : Xamarin.Forms.ListView
    {
        public SfListView()
        {
            DataSource = new DataSource(this);
        }

        public DataSource DataSource { get; }

        public event EventHandler<SwipeStartedEventArgs> SwipeStarted;
        public event EventHandler<SwipeEndedEventArgs> SwipeEnded;

        /// <summary>
        /// A finger swiping the item at index by offset units.
        /// </summary>
        public void Swipe(int index, SwipeDirection direction, double offset)
        {
            SwipeStarted?.Invoke(this, new SwipeStartedEventArgs(index, direction));
            SwipeEnded?.Invoke(this, new SwipeEndedEventArgs(index, direction, offset));
        }
    }
}
