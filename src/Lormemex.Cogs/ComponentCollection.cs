/*
 * Keeps the list of components owned by one entity. When a component is inserted, the list sets
 * its Container and Runtime; when it is removed or the list is cleared, the list clears its
 * Container. A component that is already attached elsewhere cannot be inserted.
 */
namespace Lormemex.Cogs
{
    /// <summary>
    /// Encapsulates a list of components.
    /// </summary>
    public class ComponentCollection : BindingListBase<Component>
    {
        #region Constructors
        public ComponentCollection(Entity container)
        {
            Container = container;
        }

        public Entity Container { get; private set; }
        #endregion

        #region Methods
        public T Create<T>() where T : Component, new()
        {
            T component = new T();
            Add(component);
            return component;
        }
        #endregion

        #region Overrides

        protected override void InsertItem(int index, Component item)
        {
            // Create works only because a newly constructed component starts with no container.
            if (item.Container != null) throw new System.InvalidOperationException("Component already has container.");

            item.Container = Container;
            // Runtime is copied from the owning entity when the component is inserted.
            item.Runtime = Container.Runtime;
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            Component item = this[index];
            base.RemoveItem(index);
            // Container is cleared only after the base removal, which raises RemovedItem. Runtime
            // is left set.
            item.Container = null;
        }

        protected override void ClearItems()
        {
            foreach (Component item in this)
                item.Container = null;
            base.ClearItems();
        }
        #endregion
    }
}
