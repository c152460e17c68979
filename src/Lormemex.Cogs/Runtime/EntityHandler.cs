using System;
using System.ComponentModel;

namespace Lormemex.Cogs.Runtime
{
    /// <summary>
    /// Creates the engine entities of one entity type when they are added to an entity collection of
    /// the runtime, and destroys them when they are removed.
    /// </summary>
    public class EntityHandler
    {
        #region Fields

        private readonly GenericRuntime runtime;

        private readonly string typeName;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityHandler"/> class.
        /// </summary>
        /// <param name="runtime">The runtime that owns the handler.</param>
        /// <param name="typeName">The engine's template name of the entity type; empty for a plain entity.</param>
        public EntityHandler(GenericRuntime runtime, string typeName)
        {
            this.runtime = runtime;
            this.typeName = typeName;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates the entity in the engine, or proxies the engine entity it names by its internal id,
        /// and adds its components to it.
        /// </summary>
        public virtual void Add(Entity entity, EntityAddedEventArgs e)
        {
            // The engine entity must exist before Attach, because Attach uses its internal id.
            runtime.CreateEntity(typeName, entity);

            foreach (Component component in entity.Components)
            {
                GetComponentHandler(component)?.Attach(entity, component);
            }
            // Subscribing after the loop keeps existing components from being attached twice.
            entity.Components.ListChanged += OnComponentsChanged;
            entity.Components.RemovedItem += OnComponentRemoved;
        }

        /// <summary>
        /// Destroys the entity in the engine; a proxy only lets go of the engine entity.
        /// </summary>
        public virtual void Remove(Entity entity, EntityRemovedEventArgs e)
        {
            // Unsubscribing first stops component changes of a removed entity from reaching the
            // engine.
            entity.Components.ListChanged -= OnComponentsChanged;
            entity.Components.RemovedItem -= OnComponentRemoved;
            // An entity never created in the engine is not destroyed.
            if (entity.InternalId != Entity.NoInternalId)
            {
                runtime.DestroyEntity(entity);
            }
        }

        private void OnComponentsChanged(object sender, ListChangedEventArgs e)
        {
            var entity = ((ComponentCollection)sender).Container;
            // Only additions are handled here; a deleted index no longer gives the removed item,
            // so removals come through RemovedItem.
            if (e.ListChangedType == ListChangedType.ItemAdded && entity.InternalId != Entity.NoInternalId)
            {
                var component = entity.Components[e.NewIndex];
                GetComponentHandler(component)?.Attach(entity, component);
            }
        }

        private void OnComponentRemoved(object sender, BindingListBase<Component>.RemovedItemEventArgs e)
        {
            GetComponentHandler(e.Item)?.Detach(((ComponentCollection)sender).Container, e.Item);
        }

        private ComponentHandler GetComponentHandler(Component component)
        {
            // The type hierarchy is walked up to Component, so a subclass uses the nearest
            // registered base handler. With none, the component is ignored.
            for (Type type = component.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
            {
                if (runtime.ComponentHandlers.TryGetValue(type, out var handler))
                {
                    return handler;
                }
            }
            return null;
        }

        #endregion
    }
}
