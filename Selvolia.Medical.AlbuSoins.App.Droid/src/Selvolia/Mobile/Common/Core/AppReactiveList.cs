/*
 * Keeps its own List<T> and sends every change through it, then publishes one
 * NotifyCollectionChangedEventArgs on a Subject, synchronously, on the thread that made the
 * change. Reads, searches and enumeration go straight to the inner list and publish nothing. The
 * non-generic IList members cast and forward to the generic ones, so they publish the same events.
 * Nothing is replayed, so a view has to read the list's current contents when it subscribes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Reactive.Subjects;

namespace Selvolia.Mobile.Common.Core
{
    /// <summary>
    /// What a list view calls on the list it shows.
    /// </summary>
    public interface IAppReactiveList
    {
        void OnItemClicked(int _position);
    }

    /// <summary>
    /// A list a view shows: every change is published on Changed (Add/Remove with index and items,
    /// Replace for one item, Reset for all), and a row click runs the list's click action.
    /// </summary>
    public class AppReactiveList<T> : IList<T>, IList, IAppReactiveList
    {
        private readonly List<T> items;
        private readonly Action<T> onClick;
        /// <summary>
        /// A Subject pushes to current subscribers only, so a change made before a view subscribes
        /// is never delivered to it.
        /// </summary>
        private readonly Subject<NotifyCollectionChangedEventArgs> changed = new Subject<NotifyCollectionChangedEventArgs>();

        public AppReactiveList(IEnumerable<T> _items, Action<T> _onClick)
        {
            // The items are copied, so later changes to the caller's collection don't reach this
            // list; null gives an empty list.
            items = _items != null ? new List<T>(_items) : new List<T>();
            onClick = _onClick;
        }

        /// <summary>
        /// Exposed as IObservable so outside code can subscribe but cannot publish.
        /// </summary>
        public IObservable<NotifyCollectionChangedEventArgs> Changed
        {
            get
            {
                return changed;
            }
        }

        public int Count
        {
            get
            {
                return items.Count;
            }
        }

        public T this[int _index]
        {
            get
            {
                return items[_index];
            }
            set
            {
                // The old item is read first so the Replace event carries new, old and index;
                // assigning the same item still publishes.
                var old = items[_index];
                items[_index] = value;
                changed.OnNext(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, value, old, _index));
            }
        }

        public void Add(T _item)
        {
            // Goes through Insert so an append publishes the same Add event, at index Count.
            Insert(items.Count, _item);
        }

        public void AddRange(IEnumerable<T> _items)
        {
            InsertRange(items.Count, _items);
        }

        public void Insert(int _index, T _item)
        {
            items.Insert(_index, _item);
            changed.OnNext(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, _item, _index));
        }

        public void InsertRange(int _index, IEnumerable<T> _items)
        {
            // Copying runs a lazy sequence only once and gives the event the exact items inserted.
            // An empty range changes nothing and publishes nothing.
            var added = new List<T>(_items);
            if (added.Count == 0)
            {
                return;
            }
            items.InsertRange(_index, added);
            // One Add event covers the whole range: inserting [a, b] at 2 gives NewItems [a, b]
            // and NewStartingIndex 2.
            changed.OnNext(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, added, _index));
        }

        public void RemoveAt(int _index)
        {
            // Read before removal so the Remove event can carry the item taken out.
            var old = items[_index];
            items.RemoveAt(_index);
            changed.OnNext(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, old, _index));
        }

        public void RemoveRange(int _index, int _count)
        {
            // GetRange copies the items first and throws on a range past the end, before the list
            // changes or any event is published.
            var removed = items.GetRange(_index, _count);
            items.RemoveRange(_index, _count);
            changed.OnNext(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, removed, _index));
        }

        public bool Remove(T _item)
        {
            // Default equality, first match only: with duplicates, only the first one is removed.
            int index = items.IndexOf(_item);
            if (index < 0)
            {
                return false;
            }
            RemoveAt(index);
            return true;
        }

        public void Clear()
        {
            items.Clear();
            // Reset lists no items, so a view reloads the whole list rather than removing rows one
            // by one.
            changed.OnNext(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public int IndexOf(T _item)
        {
            return items.IndexOf(_item);
        }

        public int IndexOf(Func<T, bool> _predicate)
        {
            // The index of the first item the predicate accepts, or -1.
            return items.FindIndex(i => _predicate(i));
        }

        public int BinarySearch(T _item, IComparer<T> _comparer)
        {
            // The list must already be sorted by the same comparer. When the item is missing the
            // result is the complement of the insertion index: searching 4 in [1, 3, 5] gives ~2 =
            // -3. Nothing is inserted.
            return items.BinarySearch(_item, _comparer);
        }

        public bool Contains(T _item)
        {
            return items.Contains(_item);
        }

        public void CopyTo(T[] _array, int _index)
        {
            items.CopyTo(_array, _index);
        }

        /// <summary>
        /// Tells the view that this item's data changed.
        /// </summary>
        public void Refresh(T _item)
        {
            // Only the first occurrence is refreshed; an item not in the list publishes nothing.
            int index = items.IndexOf(_item);
            if (index >= 0)
            {
                changed.OnNext(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, _item, _item, index));
            }
        }

        /// <summary>
        /// Tells the view that the data of every item changed.
        /// </summary>
        public void UpdateAllItemsData()
        {
            // The same Reset that Clear sends, but the items stay as they are.
            changed.OnNext(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Runs the click action on the item at that position (a view gives -1 for a row already gone).
        /// </summary>
        public void OnItemClicked(int _position)
        {
            // Out-of-range positions, including the -1 a view gives, are ignored, as is a list
            // with no click action.
            if (onClick != null && _position >= 0 && _position < items.Count)
            {
                onClick(items[_position]);
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            // The inner list's enumerator, so changing this list while enumerating throws
            // InvalidOperationException.
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }

        bool ICollection<T>.IsReadOnly
        {
            get
            {
                return false;
            }
        }
        bool IList.IsReadOnly
        {
            get
            {
                return false;
            }
        }
        bool IList.IsFixedSize
        {
            get
            {
                return false;
            }
        }
        bool ICollection.IsSynchronized
        {
            get
            {
                return false;
            }
        }
        object ICollection.SyncRoot
        {
            get
            {
                // Locking on this object locks on the inner list's root.
                return ((ICollection)items).SyncRoot;
            }
        }
        object IList.this[int _index]
        {
            get
            {
                return this[_index];
            }
            set
            {
                // A value of the wrong type throws InvalidCastException; the generic setter
                // publishes the Replace event.
                this[_index] = (T)value;
            }
        }
        /// <summary>
        /// Once Add has appended, Count - 1 is the index of the new item.
        /// </summary>
        int IList.Add(object _value) { Add((T)_value); return items.Count - 1; }
        bool IList.Contains(object _value)
        {
            // Null or a value of another type gives false without throwing, even when the list
            // holds a null.
            return _value is T item && Contains(item);
        }
        int IList.IndexOf(object _value)
        {
            return _value is T item ? IndexOf(item) : -1;
        }
        void IList.Insert(int _index, object _value)
        {
            Insert(_index, (T)_value);
        }
        /// <summary>
        /// A value of another type is ignored.
        /// </summary>
        void IList.Remove(object _value) { if (_value is T item) Remove(item); }
        /// <summary>
        /// Copies without publishing, since the list does not change.
        /// </summary>
        void ICollection.CopyTo(Array _array, int _index)
        {
            ((ICollection)items).CopyTo(_array, _index);
        }
    }
}
