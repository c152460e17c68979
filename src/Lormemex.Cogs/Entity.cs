/*
 * Models a scene object as a set of components with a name and a native identifier, paired with an
 * optional managed runtime. Renaming through Name pushes the new name to the runtime when one is
 * attached, while the internal SetName only changes the local field. The parent is held either as
 * a reference or as a native id; the id is resolved through the runtime on first access and then
 * cached. Child lookups walk the hierarchy exposed by the entity's SceneComponent, and the
 * extension methods delegate to that same component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime;
using Lormemex.Cogs.Components;
using Lormemex.Cogs.Design;
using Lormemex.Cogs.Math;
using Lormemex.Cogs.Resources;
using Lormemex.Cogs.Runtime;

namespace Lormemex.Cogs
{
	/// <summary>
	/// Entity is a subscene in lib. It is the base class
	/// for all object that can be part of a scene.
	/// </summary>
	public class Entity
	{
		/// <summary>
		/// Sentinel id obtained from the native bridge. It marks an entity or parent that has no
		/// native counterpart, and is the default for both id fields.
		/// </summary>
		internal static readonly UIntPtr NoInternalId = Interop.Bridge.GetNoInternalIdValue();
		
		private string name = string.Empty;
		
		private Entity parent;
		
		private UIntPtr internalId = NoInternalId;

		private UIntPtr parentId = NoInternalId;

		private readonly ComponentCollection components;

		/// <summary>
		/// Created on the first AttachObject call, so an entity with no attachments carries no
		/// dictionary.
		/// </summary>
		private Dictionary<string, object> attachments;

		protected internal GenericRuntime runtime;

		public Entity()
		{
			components = new ComponentCollection(this);
		}

		#region Public properties

		[Category("Components")]
		[TypeConverter(typeof(ExpandableCollectionConverter))]
		public ComponentCollection Components => components;

		[Category("Design")]
		public string Name
		{
			get { return name; }
			set
			{
				name = value;
				// Entities not yet bound to a runtime keep the name locally only.
				if (runtime != null)
				{
					runtime.SetName(this, name);
				}
			}
		}

		[Category("Internal")]
		public GenericRuntime Runtime => runtime;

		[Category("Internal")]
	    public UIntPtr InternalId 
        { 
            get { return internalId; }
            internal set { internalId = value; }
        }

        [Category("Internal")]
        internal UIntPtr ParentId
        {
            get { return parentId; }
            set { parentId = value; }
        }

		public Entity Parent
		{
			get
			{
				// Lazily resolves a parent known only by native id and caches it. A parent set
				// through the setter, or resolved once, is not looked up again.
				if (parent == null && parentId != NoInternalId)
				{
					parent = runtime.GetEntityFromId(parentId);
				}

				return parent;
			}

			internal set { parent = value; }
		}

		[Category("Internal")]
		internal EntityCollection Collection { get; set; }

		[Category("Internal")]
		internal bool IsProxy { get; set; }
		
		[Category("Internal")]
		internal SceneComponent InternalSceneComponent { get; set; }
		#endregion

		#region Public methods

		/// <summary>
		/// Returns the first component, in collection index order, that is a T or derives from T.
		/// Returns null when none matches.
		/// </summary>
		public T GetComponent<T>()
			where T:Component
		{
			for (var index = 0; index < components.Count; index++)
			{
				var component = components[index] as T;
				if (component != null)
				{
					return component;
				}
			}

			return default(T);
		}

		/// <summary>
		/// Get child with the given name
		/// </summary>
		/// <param name="name">name of the child</param>
		public T GetChild<T>(string name) where T : Entity
		{
			var sceneComponent = GetComponent<SceneComponent>();
			if(sceneComponent == null)
				return null;

			foreach (var child in sceneComponent.Children)
			{
				// Depth-first, pre-order search: each child is tested before its own subtree. The
				// first match wins, so a nearer sibling earlier in the list beats a deeper
				// namesake.
				if (child.name == name && child is T match)
					return match;

				var grandchild = child.GetChild<T>(name);
				if (grandchild != null)
					return grandchild;
			}

			return null;
		}

		public void AttachObject(string attachmentName, object obj)
		{
			if (attachments == null)
			{
				attachments = new Dictionary<string, object>();
			}
			
			// Dictionary.Add throws ArgumentException when the name is already attached, so
			// callers must remove an attachment before replacing it.
			attachments.Add(attachmentName, obj);
		}

		public object GetAttachedObject(string attachmentName)
		{
			// Returns null both when nothing is attached under the name and when null was
			// attached.
			if (attachments != null && attachments.TryGetValue(attachmentName, out var obj))
				return obj;
			
			return null;
		}

		public void RemoveAttachedObject(string attachmentName)
		{
			attachments?.Remove(attachmentName);
		}
		#endregion
		
		#region Overrides
		public override string ToString()
		{
			return $"{GetType().Name} Name: {Name}, Id: {InternalId}";
		}
		#endregion

		#region Internal methods
		/// <summary>
		/// Sets the name without notifying the runtime, for names that already come from the native
		/// side.
		/// </summary>
		internal void SetName(string name)
		{ 
			this.name = name;
		}
		#endregion
	};

	public static class EntityExtensions
	{
		public static T Find<T>(this Entity entity) where T: Entity
		{
			SceneComponent component = entity.GetComponent<SceneComponent>();
			if (component == null)
			{
				return null;
			}

			return component.Find<T>();
		}

		public static IEnumerable<T> FindAll<T>(this Entity entity) where T: Entity
		{
			// An entity without a SceneComponent yields an empty sequence rather than null.
			return entity.GetComponent<SceneComponent>()?.AllChildren<T>() ?? Enumerable.Empty<T>();
		}
	}
}
