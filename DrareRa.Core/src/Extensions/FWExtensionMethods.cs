using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace DrareRa.Core.Extensions
{
    public static class FWExtensionMethods
    {
        /// <summary>
        /// Compares the beginning of a string to a value.
        /// For Example:
        /// <code>
        /// var nameA = "little Timmy";
        /// var nameB = "Little Johnny";
        /// if(nameA.StartsWith(nameB, CultureInfo.CurrentCulture, CompareOptions.IgnoreCase))
        ///     // ... do something here
        /// </code>
        /// </summary>
        /// <param name="value">The string to match</param>
        /// <param name="culture">The culture to apply to the current string. </param>
        /// <param name="options">Options to use when performing the match, such as Ignore Case</param>
        public static bool StartsWith(this string str, string value, System.Globalization.CultureInfo culture, System.Globalization.CompareOptions options)
        {
            // The length check keeps Substring from throwing when value is longer than str.
            return str.Length >= value.Length && String.Compare(str.Substring(0, value.Length), value, culture, options) == 0;
        }

        /// <summary>
        /// Remove all
        /// </summary>
        /// <typeparam name="T">The type of collection</typeparam>
        /// <param name="coll">The collection to operate on</param>
        /// <param name="condition">The condition to attempt to remove on</param>
        /// <returns>The number of items removed</returns>
        public static int RemoveAll<T>(this ObservableCollection<T> coll, Func<T, Boolean> condition)
        {
            // Matches are copied first so removal does not change the collection being enumerated.
            var itemsToRemove = coll.Where(condition).ToList();
            foreach (var itemToRemove in itemsToRemove)
            {
                coll.Remove(itemToRemove);
            }
            return itemsToRemove.Count;
        }

        /// <summary>
        /// Per Item extension that performs a filter over an IEnumerable
        /// returning the index of the first found occurrence
        /// </summary>
        /// <typeparam name="T">The type of the Enumerable (it does not discriminate)</typeparam>
        /// <param name="coll">The collection</param>
        /// <param name="condition">The condition</param>
        /// <returns>The index of the first found occurrence</returns>
        public static int IndexOf<T>(this IEnumerable<T> coll, Func<T, Boolean> condition)
        {
            int i = 0;
            foreach (var item in coll)
            {
                if (condition(item)) return i;
                ++i;
            }
            return -1;
        }

        /// <summary>
        /// Returns a new dictionary; later dictionaries overwrite earlier keys, and src is left
        /// unchanged.
        /// </summary>
        public static T MergeLeft<T, K, V>(this T src, params IDictionary<K, V>[] mergeDict) where T : IDictionary<K, V>, new()
        {
            T newDict = new T();
            newDict.AddRange<K, V>(src);
            mergeDict.ToList().ForEach(dict => newDict.AddRange(dict));
            return newDict;
        }

        public static void AddRange<K, V>(this IDictionary<K, V> src, IDictionary<K, V> dict)
        {
            // Indexer assignment instead of Add, so duplicate keys overwrite rather than throw.
            dict.ToList().ForEach(pair => src[pair.Key] = pair.Value);
        }

        /// <summary>
        /// The source is cancelled either way, stopping the delay, and also anything else observing
        /// the same token; it cannot be reused afterwards.
        /// </summary>
        public static async Task<TResult?> Timeout<TResult>(this Task<TResult> task, CancellationTokenSource cancelationSource, int timeout)
        {
            if (await Task.WhenAny(task, Task.Delay(timeout, cancelationSource.Token)) == task)
            {
                cancelationSource.Cancel();
                // Awaiting the finished task rethrows its exception, if any.
                return await task;
            }
            else
            {
                cancelationSource.Cancel();
                // On timeout the original task keeps running; its result or fault is dropped.
                return default;
            }
        }
    }

    public class RangeObservableCollection<T> : ObservableCollection<T>
    {
        bool _suppressNotification = false;

        public RangeObservableCollection() : base() { }

        public RangeObservableCollection(IEnumerable<T> collection) : base(collection) { }


        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (!_suppressNotification)
                base.OnCollectionChanged(e);
        }

        /// <summary>
        /// Allows to add range
        /// </summary>
        public void AddRange(IEnumerable<T> list)
        {
            if (list == null)
                throw new ArgumentNullException("list");

            // Each Add would raise its own event; these are suppressed and replaced by one Reset
            // below.
            _suppressNotification = true;

            foreach (T item in list)
            {
                Add(item);
            }
            // If enumerating list throws, the flag stays true and all later notifications are
            // silenced.
            _suppressNotification = false;
            // Closer to base behaviour
            OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
        }
    }
}
