/*
 * Two collection helpers. The comparer treats nested lists as equal when they have the same shape,
 * meaning matching counts at every level, and it never compares the values of elements that are
 * not lists. The listener subscribes weakly to the change events of observable collections and
 * keeps one property-change handler attached to the items those collections hold. Add hooks a
 * collection and its current items. Each change hooks arriving items and unhooks leaving ones, and
 * Remove undoes both. A snapshot of each collection's items is shared by these paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Solar.Standalone
{
    public class MultiLevelListLengthComparer : IEqualityComparer<IList>
    {
        /// <summary>
        /// Two lists match when they are the same object, or when their counts match and every
        /// position where either side holds a list has two lists that match in turn. So [[1,2],[3]]
        /// matches [[8,9],[0]] but not [[1],[3,4]], and [1,[2]] does not match [1,2].
        /// </summary>
        public bool Equals(IList? list1, IList? list2)
        {
            if (ReferenceEquals(list1, list2)) { return true; }
            if (list1 == null || list2 == null) { return false; }
            if (list1.Count != list2.Count) { return false; }
            if (list1.Count != 0)
            {
                for (int i = 0; i < list1.Count; i++)
                {
                    // use recursion to check the lenghts of all sub-lists
                    if ((list1[i] is IList || list2[i] is IList) && !Equals(list1[i] as IList, list2[i] as IList))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The outer count is XORed with the counts of the direct sub-lists, which lists equal
        /// under Equals always share. For [[1,2],[3]] this is 2 ^ 2 ^ 1 = 1. Deeper levels are not
        /// hashed, so lists that differ only further down may collide.
        /// </summary>
        public int GetHashCode(IList? list)
        {
            if (list == null) { return 0; }
            var hashCode = list.Count;

            if (list.Count > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i] is IList)
                    {
                        hashCode ^= ((IList)list[i]).Count;
                    }
                }
            }
            return hashCode;
        }
    }

    public class ObservableCollectionPropertyChangeListener : IWeakEventListener
    {
        private readonly string _propertyName;
        private readonly EventHandler<PropertyChangedEventArgs> _handler;
        // The items each collection held at its last change, since a Reset does not list them.
        private readonly ConditionalWeakTable<INotifyCollectionChanged, List<INotifyPropertyChanged>> _items = new ConditionalWeakTable<INotifyCollectionChanged, List<INotifyPropertyChanged>>();

        /// <summary>
        /// A null name becomes the empty string, which PropertyChangedEventManager takes as any
        /// property of the item.
        /// </summary>
        public ObservableCollectionPropertyChangeListener(EventHandler<PropertyChangedEventArgs> handler, string? propertyName = null)
        {
            if (propertyName == null)
            {
                propertyName = string.Empty;
            }
            this._propertyName = propertyName;
            this._handler = handler;
        }

        public void Add(INotifyCollectionChanged collection)
        {
            System.Collections.Specialized.CollectionChangedEventManager.AddListener(collection, this);

            // The collection must enumerate as INotifyPropertyChanged items, as an
            // ObservableCollection of such items does through covariance; otherwise this cast
            // throws.
            this.setupPropertyChangedHandlers((IEnumerable<INotifyPropertyChanged>)collection);
            _items.AddOrUpdate(collection, ((IEnumerable<INotifyPropertyChanged>)collection).ToList());
        }

        public void Remove(INotifyCollectionChanged collection)
        {
            System.Collections.Specialized.CollectionChangedEventManager.RemoveListener(collection, this);

            this.shutDownPropertyChangedHandlers((IEnumerable<INotifyPropertyChanged>)collection);
            _items.Remove(collection);
        }

        public bool ReceiveWeakEvent(Type managerType, object? sender, EventArgs e)
        {
            // Returning false tells the manager the event was not handled; only collection-change
            // events are processed.
            if (managerType != typeof(System.Collections.Specialized.CollectionChangedEventManager))
            {
                return false;
            }
            var collection = (INotifyCollectionChanged)sender;
            var args = (NotifyCollectionChangedEventArgs)e;

            this.onCollectionChanged(collection, args);

            return true;
        }

        private void onCollectionChanged(INotifyCollectionChanged collection, NotifyCollectionChangedEventArgs args)
        {
            var newItems = args.NewItems?.Cast<INotifyPropertyChanged>()
                ?? Enumerable.Empty<INotifyPropertyChanged>();

            var oldItems = args.OldItems?.Cast<INotifyPropertyChanged>()
                ?? Enumerable.Empty<INotifyPropertyChanged>();

            // A Reset, as from Clear, lists no items: those held before it stand for the old ones
            // and those the collection holds now for the new.
            if (args.Action == NotifyCollectionChangedAction.Reset && _items.TryGetValue(collection, out var heldItems))
            {
                oldItems = heldItems;
                newItems = (IEnumerable<INotifyPropertyChanged>)collection;
            }
            // The snapshot is refreshed on every change, not only on Reset, so the next Reset sees
            // the items held just before it.
            _items.AddOrUpdate(collection, ((IEnumerable<INotifyPropertyChanged>)collection).ToList());

            // Items on both sides drop out, so a Move hooks and unhooks nothing, while replacing A
            // with B hooks B and unhooks A.
            var itemsToAdd = newItems.Except(oldItems);
            var itemsToRemove = oldItems.Except(newItems);

            setupPropertyChangedHandlers(itemsToAdd);
            shutDownPropertyChangedHandlers(itemsToRemove);
        }
        private void shutDownPropertyChangedHandlers(IEnumerable<INotifyPropertyChanged> items)
        {
            foreach (var item in items)
            {
                PropertyChangedEventManager.RemoveHandler(item, this._handler, this._propertyName);
            }
        }
        private void setupPropertyChangedHandlers(IEnumerable<INotifyPropertyChanged> items)
        {
            foreach (var item in items)
            {
                PropertyChangedEventManager.AddHandler(item, this._handler, this._propertyName);
            }
        }
    }

}
