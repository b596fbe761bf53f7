/*
 * Wraps a ConcurrentDictionary so that views bound to it refresh on change: writes go to the inner
 * store first, then raise a Reset collection change and Count and indexer property changes. Reads
 * and enumeration pass straight through. Events are raised on whichever thread made the change,
 * without a lock, so a handler may already see later changes.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.ComponentModel;

namespace DrareRa.Managers.Videos
{
    /// <summary>
    /// A thread-safe dictionary that reports additions and removals (running videos).
    /// </summary>
    public class ObservableConcurrentDictionary<TKey, TValue> : IDictionary<TKey, TValue>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        private readonly ConcurrentDictionary<TKey, TValue> dictionary = new();

        public event NotifyCollectionChangedEventHandler? CollectionChanged;
        public event PropertyChangedEventHandler? PropertyChanged;

        public TValue this[TKey key]
        {
            get => dictionary[key];
            // Adds or overwrites, and always notifies, even when the key already held this value.
            set
            {
                dictionary[key] = value;
                notify();
            }
        }

        public ICollection<TKey> Keys => dictionary.Keys;
        public ICollection<TValue> Values => dictionary.Values;
        public int Count => dictionary.Count;
        public bool IsReadOnly => false;

        /// <summary>
        /// A duplicate key is ignored: no exception and no notification, so the first value stays.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            if (dictionary.TryAdd(key, value))
                notify();
        }

        public bool Remove(TKey key)
        {
            if (!dictionary.TryRemove(key, out _))
                return false;
            notify();
            return true;
        }

        /// <summary>
        /// Notifies even when the dictionary was already empty.
        /// </summary>
        public void Clear()
        {
            dictionary.Clear();
            notify();
        }

        public bool ContainsKey(TKey key) => dictionary.ContainsKey(key);
        public bool TryGetValue(TKey key, out TValue value) => dictionary.TryGetValue(key, out value);

        public void Add(KeyValuePair<TKey, TValue> item) => Add(item.Key, item.Value);
        public bool Contains(KeyValuePair<TKey, TValue> item) => ((ICollection<KeyValuePair<TKey, TValue>>)dictionary).Contains(item);
        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) => ((ICollection<KeyValuePair<TKey, TValue>>)dictionary).CopyTo(array, arrayIndex);
        /// <summary>
        /// Removes by key alone; the pair's value is not compared.
        /// </summary>
        public bool Remove(KeyValuePair<TKey, TValue> item) => Remove(item.Key);
        /// <summary>
        /// The concurrent enumerator does not throw when other threads change the dictionary, and
        /// may or may not show those changes.
        /// </summary>
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => dictionary.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => dictionary.GetEnumerator();

        private void notify()
        {
            // Reset is used because the changed key and its position are not tracked, so bound
            // views reload everything; "Item[]" refreshes indexer bindings.
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Count)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
        }
    }
}
