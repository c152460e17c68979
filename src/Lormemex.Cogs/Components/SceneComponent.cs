using Lormemex.Cogs.Math;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Lormemex.Cogs.Components
{
    /// <summary>
    /// Scene is typically the root-level Component holding the location of views.
    /// </summary>
    /// <seealso cref="Component" />
    public class SceneComponent : Component
    {
        private bool visible;

        private bool pickable;

        /// <summary>
        /// The constructor creates this collection, so Children is non-null until a setter replaces
        /// it.
        /// </summary>
        private ChildCollection children;

        internal bool InternalUpdate { get; set; }

        internal EntityCollection InternalProxyCollection;

        internal ChildCollection InternalChildren => children;

        /// <summary>
        /// OnHierarchyChanged sets this flag, and nothing in this class clears it.
        /// </summary>
        internal bool HierarchyDirty;

        /// <summary>
        /// Get or set visibility for this Component recursively.
        /// </summary>
        public bool Visible
        {
            get => runtime.GetField(container, extensionId, componentId, visibleId, ref visible);
            set => runtime.SetField(container, extensionId, componentId, visibleId, ref visible, value);
        }

        /// <summary>
        /// Get or set if the object is able to be picked or not.
        /// </summary>
        public bool Pickable
        {
            get => runtime.GetField(container, extensionId, componentId, pickableId, ref pickable);
            set => runtime.SetField(container, extensionId, componentId, pickableId, ref pickable, value);
        }

        /// <summary>
        /// Get or set the child Entities that are children for this Scene Component.
        /// </summary>
        public ChildCollection Children
        {
            get => runtime.GetField(container, extensionId, componentId, childrenId, ref children);
            set => runtime.SetField(container, extensionId, componentId, childrenId, ref children, value);
        }

        /// <inheritdoc/>
        public override int GetComponentId() => SceneComponent.componentId;

        /// <inheritdoc/>
        public override int GetExtensionId() => SceneComponent.extensionId;

        public event EventHandler<EventArgs> HierarchyChanged;

        public SceneComponent() : base()
        {
            // The collection is given this scene as its owner.
            this.children = new ChildCollection(this);
        }

        /// <summary>
        /// Enumerate all recursive children of this entity.
        /// </summary>
        /// <returns>Return a sequence of Entities that are children or grand-children of this Entity.</returns>
        public IEnumerable<Entity> AllChildren()
        {
            // Note: Do NOT call Children.Select(...) as that allocates a List<Entity> that track
            // Children. This would break out use of structs for iteration.
            foreach (var child in Children)
            {
                yield return child;

                // Traversal is depth-first pre-order: a child is yielded before its own subtree,
                // and that subtree comes before the next sibling. For A(B), C the order is A, B,
                // C.
                var ownerComponent = child.GetComponent<SceneComponent>();
                if (ownerComponent != null)
                {
                    foreach (var child2 in ownerComponent.AllChildren())
                    {
                        yield return child2;
                    }
                }
            }
        }

        /// <summary>
        /// Enumerate all entities and return the first entity in the list with specific type. 
        /// </summary>
        /// <returns>The first specific entity in the list or null if no entities are the specified type.</returns>
        public T Find<T>() where T : Entity
        {
            // Enumeration is lazy, so the search stops at the first match in depth-first order.
            // The result is null when nothing matches.
            return AllChildren().OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Enumerates all recursive children of this Entity and return a collection off entities of the input type. 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns>Return a sequence of Entities that match the input type that are children or grand-children of this Entity.</returns>
        public IEnumerable<T> AllChildren<T>() where T : class
        {
            // Note: Do NOT call Children.OfType<T> as that allocates a List<Entity> that track
            // Children. This would break out use of structs for iteration.
            foreach (var child in Children)
            {
                // Descent into the subtree happens whether or not this child matches T, so matches
                // below non-matching entities are still found.
                var o = child as T;
                
                if (o != null)
                    yield return o;

                var ownerComponent = child.GetComponent<SceneComponent>();
                if (ownerComponent != null)
                {
                    foreach (var child2 in ownerComponent.AllChildren<T>())
                    {
                        yield return child2;
                    }
                }
            }
        }

        public IEnumerable<T> AllChildComponents<T>() where T : Component
        {
            // Each entity contributes at most its first component of type T. Entities without one
            // are skipped.
            return AllChildren().Select(c => c.GetComponent<T>()).Where(c => c != null);
        }

        internal void OnHierarchyChanged()
        {
            // The flag is set before handlers run, so they already observe it as true.
            HierarchyDirty = true;
            HierarchyChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// These ids are sent with every field access. Field ids 0 to 2 must match each property's
        /// slot.
        /// </summary>
        private static readonly int extensionId = 0;
        private static readonly int componentId = 1;

        private static readonly int visibleId = 0;
        private static readonly int pickableId = 1;
        private static readonly int childrenId = 2;

    }
}
