/*
 * Carries the items that left and entered the live state for a routed event, copying both
 * collections into private arrays at construction so later changes to the caller's collections do
 * not show through.
 */
using System;
using System.Windows;
using System.Collections;

namespace DrareRa.Controls
{
    /// <summary>
    /// Provides information about a LiveChanged event.
    /// </summary>
    public class LiveChangedEventArgs : RoutedEventArgs
    {
        private readonly object[] _addedItems;
        private readonly object[] _removedItems;

        public LiveChangedEventArgs(RoutedEvent id, ICollection removedItems, ICollection addedItems)
        {
            if (id == null)
                throw new ArgumentNullException("id");
            else if (removedItems == null)
                throw new ArgumentNullException("removedItems");
            else if (addedItems == null)
                throw new ArgumentNullException("addedItems");

            RoutedEvent = id;
            _removedItems = new object[removedItems.Count];
            removedItems.CopyTo(_removedItems, 0);
            _addedItems = new object[addedItems.Count];
            addedItems.CopyTo(_addedItems, 0);
        }

        /// <summary>
        /// Fixes the routed event to LiveListView.LiveChangedEvent for internal callers.
        /// </summary>
        internal LiveChangedEventArgs(IList removedItems, IList addedItems)
            : this(LiveListView.LiveChangedEvent, removedItems, addedItems)
        {
        }

        /// <summary>
        /// Items that are no longer live.
        /// </summary>
        public IList RemovedItems
        {
            // The backing array is returned as IList, so Add and Remove throw
            // NotSupportedException while existing slots can still be overwritten.
            get { return _removedItems; }
        }

        /// <summary>
        /// Items that are now live.
        /// </summary>
        public IList AddedItems
        {
            get { return _addedItems; }
        }

        /// <summary>
        /// Handlers must be LiveChangedEventHandler; any other delegate type fails this cast with
        /// InvalidCastException.
        /// </summary>
        protected override void InvokeEventHandler(Delegate genericHandler, object genericTarget)
        {
            LiveChangedEventHandler handler = (LiveChangedEventHandler)genericHandler;
            handler(genericTarget, this);
        }
    }
}
