using System;
using System.ComponentModel;
using System.Linq;

namespace Lormemex.Cogs
{
    /// <summary>
    /// Represents a dynamic data collection with enhanced event notifications.
    /// </summary>
    /// <typeparam name="T">Type of items to be stored.</typeparam>
    public class BindingListBase<T> : BindingList<T>
    {
        #region EventHandling
        /// <summary>
        /// Raised when items are removed from the collection
        /// </summary>
        public event EventHandler<RemovedItemEventArgs> RemovedItem;

        /// <summary>
        /// Called when an item is removed from the collection.
        /// </summary>
        /// <param name="e">A RemovedItemEventArgs object that contains the event data.</param>
        protected virtual void OnRemovedItem(RemovedItemEventArgs e)
        {
            if(RemovedItem != null)
                RemovedItem(this, e);
        }
        #endregion

        /// <summary>
        /// Nested in the generic list so Item has the list's own element type.
        /// </summary>
        public class RemovedItemEventArgs : EventArgs
        {
            public RemovedItemEventArgs(T item)
            {
                Item = item;
            }

            public T Item { get; private set; }
        }

        /// <summary>
        /// Called when an item is removed from the collection.
        /// </summary>
        /// <param name="index">The index of the item to be removed from the collection.</param>
        protected override void RemoveItem(int index)
        {
            // Capture the item before removal; afterwards the index points at the next element, or
            // past the end if it was the last one.
            T item = this[index];
            base.RemoveItem(index);
            // Raised after the base removal, so handlers already see the list without the item.
            // Clear does not go through RemoveItem and raises no RemovedItem.
            OnRemovedItem(new RemovedItemEventArgs(item));
        }
    }
}
