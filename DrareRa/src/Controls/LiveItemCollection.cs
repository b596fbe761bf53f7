/*
 * Observable collection owned by a LiveListView that behaves normally until BeginUpdateLiveItems
 * is called. Between that and EndUpdateLiveItems, edits are not stored but forwarded as SetLive
 * and UnsetLive calls on the selector's LiveChange, and only appends, removals and clears are
 * allowed. Begin and End must be strictly paired, as nesting or ending without beginning throws.
 */
using System;
using System.Collections.ObjectModel;

namespace DrareRa.Controls
{
    internal class LiveItemCollection : ObservableCollection<object>
    {
        #region Constructor

        public LiveItemCollection(LiveListView selector)
        {
            _selector = selector;
        }

        #endregion

        #region Overrides of Collection<object>

        /// <summary>
        /// During an update, clearing unsets every item in the selector's _liveItems rather than
        /// this collection's own contents.
        /// </summary>
        protected override void ClearItems()
        {
            if (updatingLiveItems)
            {
                foreach (object item in _selector._liveItems)
                {
                    _selector.LiveChange.UnsetLive(item);
                }
            }
            else
            {
                base.ClearItems();
            }
        }

        protected override void RemoveItem(int index)
        {
            if (updatingLiveItems)
            {
                _selector.LiveChange.UnsetLive(this[index]);
            }
            else
            {
                base.RemoveItem(index);
            }
        }

        /// <summary>
        /// During an update, only appends are forwarded, as SetLive takes no position; inserting
        /// anywhere else throws.
        /// </summary>
        protected override void InsertItem(int index, object item)
        {
            if (updatingLiveItems)
            {
                // we can only add to the end of the collection
                if (index == Count)
                {
                    _selector.LiveChange.SetLive(item, true);
                }
                else
                {
                    throw new InvalidOperationException();
                }
            }
            else
            {
                base.InsertItem(index, item);
            }
        }


        protected override void SetItem(int index, object item)
        {
            if (updatingLiveItems)
            {
                throw new InvalidOperationException();
            }
            else
            {
                base.SetItem(index, item);
            }
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            // A move to the same index returns before the update check, so it is allowed even
            // during an update.
            if (oldIndex == newIndex)
            {
                return;
            }

            if (updatingLiveItems)
            {
                throw new InvalidOperationException();
            }
            else
            {
                base.MoveItem(oldIndex, newIndex);
            }
        }

        #endregion

        internal void BeginUpdateLiveItems()
        {
            // Throws if LiveChange is already active, even when begun by other code, or if this
            // collection is already updating.
            if (_selector.LiveChange.IsActive || updatingLiveItems)
            {
                throw new InvalidOperationException();
            }

            updatingLiveItems = true;
            _selector.LiveChange.Begin();
        }

        internal void EndUpdateLiveItems()
        {
            if (!_selector.LiveChange.IsActive || !updatingLiveItems)
            {
                throw new InvalidOperationException();
            }

            updatingLiveItems = false;
            _selector.LiveChange.End();
        }

        /// <summary>
        /// True while either flag holds, so it also reports updates that LiveChange began without
        /// this collection.
        /// </summary>
        internal bool IsUpdatingLiveItems
        {
            get
            {
                return (_selector.LiveChange.IsActive || updatingLiveItems);
            }
        }

        private readonly LiveListView _selector;

        private bool updatingLiveItems = false;
    }
}
