/*
 * Specializes ComponentHandler for SceneComponent so that the children field goes through
 * hierarchy syncing instead of a plain field get or set; all other fields go to the base.
 * SynchronizeEngine pushes the managed children list to the engine, parenting listed entities and
 * detaching any extra engine children. SynchronizeChildren pulls the engine's children into the
 * list, creating proxies for ids the runtime doesn't know. HierarchyDirty marks a pending pull.
 * InternalUpdate mutes the list-change handler while a pull edits the list, so the pull is not
 * pushed straight back.
 */
using Lormemex.Cogs.Components;
using Lormemex.Cogs.Interop;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Lormemex.Cogs.Runtime
{
    /// <summary>
    /// Handles <see cref="SceneComponent"/>: keeps <see cref="SceneComponent.Children"/> and the
    /// engine's children of the entity in step.
    /// </summary>
    /// <remarks>
    /// Children that belong to no <see cref="EntityCollection"/> are created in the engine through the
    /// component's internal proxy collection, which also holds the proxies of children that the engine
    /// created (e.g. by loading an asset). Removing such a child from <see cref="SceneComponent.Children"/>
    /// destroys it.
    /// </remarks>
    internal class SceneComponentHandler : ComponentHandler
    {
        /// <summary>
        /// Index of the children field in SceneComponent's field order.
        /// </summary>
        private const int childrenId = 2;

        public SceneComponentHandler(GenericRuntime runtime, Dictionary<Type, string[]> fieldNameMap, Dictionary<Type, Type[]> fieldTypeMap)
            : base(runtime, typeof(SceneComponent), ComponentTypeMap.Names[typeof(SceneComponent)], fieldNameMap, fieldTypeMap)
        {
        }

        internal override void Attach(Entity entity, Component component)
        {
            base.Attach(entity, component);
            var sceneComponent = (SceneComponent)component;
            entity.InternalSceneComponent = sceneComponent;
            // The proxy collection and its list subscription are created once per component, so
            // re-attaching keeps both.
            if (sceneComponent.InternalProxyCollection == null)
            {
                sceneComponent.InternalProxyCollection = runtime.CreateEntityCollection(entity.Name + ".Children");
                // Unsubscribing first leaves exactly one subscription; removing a handler that was
                // never added is a no-op.
                sceneComponent.InternalChildren.ListChanged -= OnChildrenChanged;
                sceneComponent.InternalChildren.ListChanged += OnChildrenChanged;
            }
            // The children of entities that the engine made are read on first use.
            sceneComponent.HierarchyDirty = entity.IsProxy;
            // A non-proxy entity that already has children pushes them to the engine at once.
            if (!entity.IsProxy && sceneComponent.InternalChildren.Count > 0)
            {
                SynchronizeEngine(sceneComponent);
            }
        }

        public override void SetField<T>(Entity entity, int fieldId, T value)
        {
            if (fieldId != childrenId)
            {
                base.SetField(entity, fieldId, value);
                return;
            }
            var sceneComponent = entity.GetComponent<SceneComponent>();
            // The passed value is not used. The push reads InternalChildren, after re-subscribing
            // so the handler is attached once.
            sceneComponent.InternalChildren.ListChanged -= OnChildrenChanged;
            sceneComponent.InternalChildren.ListChanged += OnChildrenChanged;
            SynchronizeEngine(sceneComponent);
        }

        public override void GetField<T>(Entity entity, int fieldId, ref T value)
        {
            if (fieldId != childrenId)
            {
                base.GetField(entity, fieldId, ref value);
                return;
            }
            var sceneComponent = entity.GetComponent<SceneComponent>();
            // The pull runs only when it is pending and the entity exists in the engine. value is
            // left as passed, and only InternalChildren is refreshed.
            if (sceneComponent.HierarchyDirty && entity.InternalId != Entity.NoInternalId)
            {
                SynchronizeChildren(entity, sceneComponent);
            }
        }

        private void OnChildrenChanged(object sender, ListChangedEventArgs e)
        {
            var sceneComponent = ((ChildCollection)sender).Container;
            // Skips changes made by SynchronizeChildren itself, and changes on a component with no
            // engine entity.
            if (!sceneComponent.InternalUpdate && sceneComponent.Container != null && sceneComponent.Container.InternalId != Entity.NoInternalId)
            {
                SynchronizeEngine(sceneComponent);
            }
        }

        private UIntPtr[] GetEngineChildren(Entity entity)
        {
            // Two calls: the first gets the count, and the second fills an array of that size.
            int count = Bridge.GetChildren(runtime.Context, entity.InternalId, null, 0);
            var ids = new UIntPtr[count];
            Bridge.GetChildren(runtime.Context, entity.InternalId, ids, count);
            return ids;
        }

        /// <summary>
        /// Makes the engine's children of the entity those of the children collection.
        /// </summary>
        private void SynchronizeEngine(SceneComponent sceneComponent)
        {
            Entity parent = sceneComponent.Container;
            // Null entries are skipped. The snapshot is what the second pass checks engine
            // children against.
            var children = sceneComponent.InternalChildren.Where(child => child != null).ToList();
            foreach (var child in children)
            {
                if (child.Collection == null)
                {
                    sceneComponent.InternalProxyCollection.Add(child);
                }
                // Reparents only children whose engine parent differs, so children already in
                // place get no call.
                if (Bridge.GetEntityParent(runtime.Context, child.InternalId) != parent.InternalId)
                {
                    Bridge.AddChildEntity(runtime.Context, parent.InternalId, child.InternalId);
                }
                child.Parent = parent;
                child.ParentId = parent.InternalId;
            }

            // Any engine child not in the snapshot is detached in the engine, even when the
            // runtime has no entity for its id.
            foreach (var id in GetEngineChildren(parent))
            {
                var child = runtime.GetEntityFromId(id);
                if (child != null && children.Contains(child))
                {
                    continue;
                }
                Bridge.RemoveChildEntity(runtime.Context, parent.InternalId, id);
                if (child != null)
                {
                    child.Parent = null;
                    child.ParentId = Entity.NoInternalId;
                    // Only proxies held by this component leave the proxy collection; children
                    // from other collections are just unparented.
                    if (child.Collection == sceneComponent.InternalProxyCollection)
                    {
                        sceneComponent.InternalProxyCollection.Remove(child);
                    }
                }
            }
        }

        /// <summary>
        /// Makes the children collection those of the engine's entity, creating proxies for entities the engine made.
        /// </summary>
        private void SynchronizeChildren(Entity parent, SceneComponent sceneComponent)
        {
            // Cleared first, so the pull is not pending again on the next read.
            sceneComponent.HierarchyDirty = false;
            var children = new List<Entity>();
            foreach (var id in GetEngineChildren(parent))
            {
                var child = runtime.GetEntityFromId(id);
                if (child == null)
                {
                    child = runtime.CreateEntityProxy(id, parent);
                    child.Parent = parent;
                    sceneComponent.InternalProxyCollection.Add(child);
                    // The handler owns the proxies it makes: removing them destroys them.
                    child.IsProxy = false;
                }
                children.Add(child);
            }

            // Set so OnChildrenChanged ignores the edits below; the finally block resets it even
            // if an edit throws.
            sceneComponent.InternalUpdate = true;
            try
            {
                var list = sceneComponent.InternalChildren;
                // ToList snapshots the difference because the list is changed inside the loop. For
                // example, list [A, B] and engine [B, C] give: remove A, then append C, ending as
                // [B, C].
                foreach (var stale in list.Except(children).ToList())
                {
                    list.Remove(stale);
                    if (stale.Collection == sceneComponent.InternalProxyCollection)
                    {
                        sceneComponent.InternalProxyCollection.Remove(stale);
                    }
                }
                // New children are appended after the kept ones, so the list order can differ from
                // the engine's order.
                foreach (var child in children.Except(list).ToList())
                {
                    list.Add(child);
                }
            }
            finally
            {
                sceneComponent.InternalUpdate = false;
            }
        }
    }
}
