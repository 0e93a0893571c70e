using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace com.dranelio.toolkit.wpf
{
    /// <summary>
    /// Observable collection kept in order: Add and Insert put each item at its sorted place
    /// (after the items that compare equal), whatever index is asked for.
    /// </summary>
    public class SortedObservableCollection<T> : ObservableCollection<T>
    {
        private readonly IComparer<T> _comparer;

        public SortedObservableCollection()
        {
            _comparer = Comparer<T>.Default;
        }

        protected override void InsertItem(int index, T item)
        {
            int position = Count;
            while (position > 0 && _comparer.Compare(this[position - 1], item) > 0)
                position--;

            base.InsertItem(position, item);
        }
    }
}
