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
    /// The items the list shows, taken from the list's ItemsSource.
    /// </summary>
    public class DataSource
    {
        private readonly SfListView _owner;

        internal DataSource(SfListView owner)
        {
            _owner = owner;
        }

        public IList DisplayItems { get; internal set; } = new ObservableCollection<object>();

        /// <summary>
        /// Shows the display items again after they were changed in place.
        /// </summary>
        public void NotifyDataSourceChanged()
        {
            _owner.ShowDisplayItems();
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

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == ItemsSourceProperty.PropertyName && !_showing && !ReferenceEquals(ItemsSource, DataSource.DisplayItems))
            {
                DataSource.DisplayItems = new ObservableCollection<object>((ItemsSource ?? new object[0]).Cast<object>());
                ShowDisplayItems();
            }
        }

        private bool _showing;

        internal void ShowDisplayItems()
        {
            _showing = true;
            ItemsSource = null;
            ItemsSource = DataSource.DisplayItems;
            _showing = false;
        }
    }
}
