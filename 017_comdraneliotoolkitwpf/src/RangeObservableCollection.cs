using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace com.dranelio.toolkit.wpf
{
    /// <summary>
    /// Observable collection that adds a whole range with a single Reset notification, so that a
    /// bound list refreshes once instead of once per item.
    /// </summary>
    public class RangeObservableCollection<T> : ObservableCollection<T>
    {
        public RangeObservableCollection()
        {
        }

        public void AddRange(IEnumerable<T> items)
        {
            AddRange(items, false);
        }

        /// <summary>
        /// Adds the items, after emptying the collection when clearBefore is true.
        /// </summary>
        public void AddRange(IEnumerable<T> items, bool clearBefore)
        {
            CheckReentrancy();
            if (clearBefore)
                Items.Clear();
            if (items != null)
            {
                foreach (T item in items)
                    Items.Add(item);
            }

            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
