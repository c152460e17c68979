/*
 * Provides the shared base for runtimes. It keeps the list of registered entity collections and
 * subscribes to each collection's add, update and remove events. It also exposes render, pick and
 * readback events, which derived runtimes raise through the protected On helpers. A collection
 * must be empty when it is registered or unregistered, so the runtime never takes over a
 * collection that already holds entities. Update events go to the abstract UpdateEntityCollection,
 * while the add and remove hooks do nothing unless overridden.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Lormemex.Cogs.Interaction;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs
{
    /// <summary>
    /// Default IDebug returned by the runtime. Execution checks start off, and the mini dump path
    /// and name start at fixed values. All three can be changed later.
    /// </summary>
    internal class InitDebug : IDebug
    {
        public InitDebug() { EnableExecutionChecks = false; MiniDumpPath = "./"; MiniDumpName = "Cogs";}

        public bool EnableExecutionChecks { get; set; }
        public string MiniDumpPath { get; set; }
        public string MiniDumpName { get; set; }

        public void TriggerAccessViolation() { throw new AccessViolationException(); }
    }
    
    /// <summary>
    /// Abstract class describing an actual runtime. Readback events and other general convenience methods
    /// are implemented at this level.
    /// </summary>
    public abstract class CogsRuntime : ICogsRuntime
    {
        #region Constructors
        /// <summary>
        /// Context menu, keyboard handler and entity property dialog start enabled. The other
        /// boolean flags keep their default of false.
        /// </summary>
        protected CogsRuntime()
        {
            DefaultContextMenuEnabled = true;
            DefaultKeyboardHandlerEnabled = true;
            EntityPropertyDialogEnabled = true;
        }
        #endregion

        #region Properties
        public IEnumerable<IEntityCollection> EntityCollections
        {
            // Wraps the live list in a read-only view. Callers see later additions and removals
            // but cannot change the list through it.
            get { return new ReadOnlyCollection<IEntityCollection>(entityCollections); }
        }

        public abstract int Width { get; }
        public abstract int Height { get; }
        public abstract string LicenseText { get; }

        public virtual bool DisableRepaint { get; set;}
        public abstract Interaction.INavigationMode NavigationMode { get; set;}

        /// <summary>
        /// These getter-only auto-properties have no initializer, so they return null unless a
        /// derived runtime overrides them.
        /// </summary>
        public virtual IScene Scene { get; }
        public virtual IEnvironment Environment { get; }
        public virtual IResources Resources { get; }
        /// <summary>
        /// Unlike the properties around it, Debug returns the InitDebug instance created with the
        /// runtime.
        /// </summary>
        public virtual IDebug Debug { get { return debug; } }
        public virtual ISettings Settings { get; }
        public virtual IInput Input { get; }

        public virtual bool DisableNavigation { get; set; }
        public virtual bool EnableTouchManipulation { get; set; }
        public virtual bool EnableTouch { get; set; }
        public bool DefaultContextMenuEnabled { get; set; }
        public bool EntityPropertyDialogEnabled { get; set; }
        public bool DefaultKeyboardHandlerEnabled { get; set; }
        public virtual bool ContinuousUpdate { get; set; }
        #endregion

        #region Methods
        public abstract Entity GetEntityFromId(nuint id);
        protected abstract void UpdateEntityCollection(EntityCollection collection, EntityCollectionUpdatedEventArgs eventArgs);

        public virtual EntityCollection CreateEntityCollection(string name)
        {
            if (name == null) throw new ArgumentNullException("name");
            // The as-cast sets Runtime only when this object is a GenericRuntime; for any other
            // subclass it leaves Runtime null. The new collection is empty, so AddEntityCollection
            // accepts it.
            EntityCollection collection = new EntityCollection { Name = name, Runtime = (this as Runtime.GenericRuntime) };
            AddEntityCollection(collection);
            return collection;
        }

        public virtual EntityCollection CreateEntityCollection()
        {
            return CreateEntityCollection(string.Empty);
        }

        public virtual void AddEntityCollection(IEntityCollection collection)
        {
            // Null and non-empty collections are both rejected with ArgumentException rather than
            // ArgumentNullException.
            if (collection == null || collection.Count > 0)
            {
                throw new ArgumentException("Cannot add null or non-empty collection to the runtime.");
            }
            entityCollections.Add(collection);
            // These subscriptions route the collection's add, update and remove events into this
            // runtime's handlers. RemoveEntityCollection detaches the same three.
            collection.EntityAdded += OnEntityAdded;
            collection.EntityUpdated += OnEntityUpdated;
            collection.EntityRemoved += OnEntityRemoved;
        }

        public virtual void RemoveEntityCollection(IEntityCollection collection)
        {
            if (collection == null) throw new ArgumentNullException("collection");
            // The emptiness check runs before the membership check. An unknown collection that is
            // non-empty therefore gets the non-empty error, not the non-existent one.
            if (collection.Count > 0) throw new ArgumentException("Non-empty collections cannot be removed. Clear the collection before removing.");
            if( entityCollections.Contains(collection))
            {
                // Handlers are detached before the list entry is removed, so the runtime stops
                // receiving events from this collection.
                collection.EntityRemoved -= OnEntityRemoved;
                collection.EntityUpdated -= OnEntityUpdated;
                collection.EntityAdded -= OnEntityAdded;
                entityCollections.Remove(collection);
            }
            else
            {
                throw new ArgumentException("Cannot remove non-existent entity collection.");
            }
        }

        public virtual void StartRendering() {}

        public abstract void Reset();
        public abstract void TriggerUpdate();
        public abstract bool LoadPermutations(string fileName);
        public abstract bool LoadScene(string fileName, AssetLoadFlags flags = AssetLoadFlags.None);
        public abstract bool LoadAsset(string fileName, Entity entity,
                                       AssetLoadFlags flags = AssetLoadFlags.None);
        public abstract bool LoadAssetFromString(string contents, Entity root = null,
                                                 AssetLoadFlags flags = AssetLoadFlags.None);
        public abstract bool WriteAsset(string fileName, Entity entity,
                                        AssetWriteFlags flags = AssetWriteFlags.None);
        public abstract bool WriteModel(string fileName, Entity entity);

        public virtual void SetBackgroundColor(Color value) {}

        public virtual void ForceUpdateAndRedraw() {}
        #endregion

        #region EventHandling
        public event EventHandler<EventArgs> PreRender;
        public event EventHandler<EventArgs> PostRender;
        public event EventHandler<PickEventArgs> BackgroundPicked;
        public event EventHandler<ReadbackEventArgs> Readback;

        /// <summary>
        /// The add and remove hooks do nothing here; derived runtimes override them to react to
        /// entity changes.
        /// </summary>
        protected virtual void OnEntityAdded(object sender, EntityAddedEventArgs ea) { }
        protected virtual void OnEntityRemoved(object sender, EntityRemovedEventArgs ea) { }
        /// <summary>
        /// Forwards update events to the abstract UpdateEntityCollection. If the sender is not an
        /// EntityCollection, the as-cast passes null.
        /// </summary>
        protected void OnEntityUpdated(object sender, EntityCollectionUpdatedEventArgs ea)
        {
            UpdateEntityCollection(sender as EntityCollection, ea);
        }

        protected void OnBackgroundPicked(Vector2 location, bool rightClick)
        {
            // A background pick hits no entity, so the args carry null and zero values. Only the
            // screen location and right-click flag come from the caller.
            if ( BackgroundPicked != null ) BackgroundPicked(this, new PickEventArgs(null, Vector3.Zero, 0.0f, location, rightClick));
        }

        protected void OnPreRender()
        {
            // Each raise checks for subscribers first, so no event args are built when nothing is
            // attached.
            if ( PreRender != null ) PreRender(this, EventArgs.Empty);
        }

        protected void OnPostRender()
        {
            if ( PostRender != null ) PostRender(this, EventArgs.Empty);
        }

        /// <summary>
        /// Derived runtimes call this to hand read-back data to subscribers under a string key, as
        /// a pointer and a size.
        /// </summary>
        protected void OnReadback(string key, IntPtr value, int size)
        {
            if ( Readback != null ) Readback(this, new ReadbackEventArgs(key, value, size));
        }
        #endregion

#region Protected members
        /// <summary>
        /// Protected so derived runtimes can use the registered collections directly. Outside
        /// callers see them only through the read-only EntityCollections view.
        /// </summary>
        protected List<IEntityCollection> entityCollections = new List<IEntityCollection>();
        /// <summary>
        /// Created once per runtime and returned by the default Debug getter.
        /// </summary>
        private readonly IDebug debug = new InitDebug();
#endregion
    }
}
