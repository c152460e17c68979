/*
 * Keeps the managed entities of one scene in an ordered list plus a hash set, and raises events as
 * entities join or leave. New entities enter through CreateEntity. GetEntityWrapper instead binds
 * a native entity id to a managed wrapper, reusing the one the runtime already returns when its
 * type fits. The overridden insert, remove, set and clear methods keep the list, the set and each
 * entity's Collection back-reference in step, and stop an entity from sitting in two collections.
 * Removal goes through the overridable RemoveEntityFromScene hook, which by default only raises
 * EntityRemoved.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Lormemex.Cogs.Components;
using Lormemex.Cogs.Interop;
using Lormemex.Cogs.Math;
using Lormemex.Cogs.Resources;
using Lormemex.Cogs.Runtime;

namespace Lormemex.Cogs
{
	public class EntityCollection : System.Collections.ObjectModel.Collection<Entity>, IEntityCollection
	{
		#region Public events
		public event EventHandler<EntityAddedEventArgs> EntityAdded;

		public event EventHandler<EntityCollectionUpdatedEventArgs> EntityUpdated;

		public event EventHandler<EntityRemovedEventArgs> EntityRemoved;
		#endregion

		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		protected HashSet<Entity> entities = new HashSet<Entity>();

		#region Public properties
		public string Name { get; internal set; }

		public GenericRuntime Runtime { get; internal set; }
		#endregion

		public EntityCollection()
		{
		}

		#region Public methods

		public TEntity CreateEntity<TEntity>(string name) where TEntity: Entity, new()
		{
			var result = CreateEntity<TEntity>();
			result.Name = name;

			return result;
		}

		public TEntity CreateEntity<TEntity>()
			where TEntity: Entity, new()
		{
			var result = new TEntity();

			lock (this)
			{
				Add(result);
			}

			return result;
		}

		/// <summary>
		/// Returns null when the bridge has no entity with this name. Otherwise the name is stored
		/// locally through SetName, so it is not pushed back to the runtime.
		/// </summary>
		public TEntity GetEntityWrapper<TEntity>(string name, bool takeOwnership = false)
			where TEntity: Entity, new()
		{
			UIntPtr id = Bridge.GetEntityId(Runtime.Context, name);
			if (id == Entity.NoInternalId)
			{
				return null;
			}

			TEntity result = GetEntityWrapper<TEntity>(id, takeOwnership);
			
			// Results with a name set
			result?.SetName(name);

			return result;

		}

		public TEntity GetEntityWrapper<TEntity>(UIntPtr internalId, bool takeOwnership = false)
			where TEntity: Entity, new()
		{
			if (internalId == Entity.NoInternalId)
				throw new ArgumentException("Invalid 'Null' entity ID", nameof(internalId));

			Entity entity = Runtime.GetEntityFromId(internalId);
			if (entity is TEntity)
			{
				// An existing wrapper stays a proxy only if it already was one and ownership is
				// not being taken. For example, IsProxy true with takeOwnership true becomes
				// false, and an owned wrapper never becomes a proxy again.
				entity.IsProxy = !takeOwnership && entity.IsProxy;
				return (TEntity)entity;
			}

			if (typeof(TEntity) == typeof(Entity))
			{
                // A plain Entity request lets the runtime build the proxy itself. Only a more
                // specific wrapper type falls through to the generic construction below.
                entity = Runtime.CreateEntityProxy(internalId, null, takeOwnership);
				lock(this)
				{
					Add(entity);
				}
				return entity as TEntity;
			}

			var result = new TEntity
			{
				InternalId = internalId
			};
			lock(this)
			{
				// A new wrapper is created here even when the runtime already holds an entity of
				// another type for this id.
				Add(result);
				result.IsProxy = !takeOwnership;
			}
			return result;
		}

		public virtual int GetNumInstances(Type type)
		{
			return entities.Where( entity => entity.GetType() == type ).Count();
		}
		#endregion

		#region Protected methods
		/// <summary>
		/// An entity can belong to only one collection. Collection is set before EntityAdded fires,
		/// so handlers see the back-reference.
		/// </summary>
		protected override void InsertItem(int index, Entity item)
		{
			if (item.Collection != null)
			{
				throw new ArgumentException("Item already belongs to a collection.");
			}

			base.InsertItem(index, item);
			entities.Add(item);

			item.Collection = this;

			OnEntityAdded(new EntityAddedEventArgs(item));
		}

		protected override void RemoveItem(int index)
		{
			var entity = this.Items[index];

			// The removal event fires while the entity is still in the list and still points at
			// this collection.
			RemoveEntityFromScene(entity);

			entities.Remove(entity);

			entity.Collection = null;

			base.RemoveItem(index);
		}

		protected override void SetItem(int index, Entity item)
		{
			// Replacing an item raises a removal and then an addition. If the new item already
			// belongs to a collection, the throw happens after the old item has gone.
			RemoveItem(index);
			InsertItem(index, item);
		}

		protected override void ClearItems()
		{
			// Each entity gets its removal event before the list and set are emptied.
			foreach (var entity in this)
			{
				RemoveEntityFromScene(entity);
				entity.Collection = null;
			}

			entities.Clear();
			base.ClearItems();
		}

		protected virtual void RemoveEntityFromScene(Entity entity)
		{
			OnEntityRemoved(new EntityRemovedEventArgs(entity));
		}

		protected internal virtual void OnEntityAdded(EntityAddedEventArgs e)
		{
			EntityAdded?.Invoke(this, e);
		}

		protected internal virtual void OnEntityUpdated(EntityCollectionUpdatedEventArgs e)
		{
			EntityUpdated?.Invoke(this, e);
		}

		protected internal virtual void OnEntityRemoved(EntityRemovedEventArgs e)
		{
			EntityRemoved?.Invoke(this, e);
		}
		#endregion
	}
}
