using Lormemex.Cogs.Components;
using Lormemex.Cogs.Interop;
using Lormemex.Cogs.Logging;
using Lormemex.Cogs.Math;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Lormemex.Cogs.Runtime
{
    /// <summary>
    /// The main class of the Cogs runtime.
    /// </summary>
    /// <remarks>
    /// This normally only one instance of this class in any given environment, but it is
    /// theoretically possible to have more than one, in which case they will be entirely 
    /// independent of each other.
    /// <para></para>
    /// This class cannot be directly instantiated by client code, only by implementing derived 
    /// classes for a specific framework.
    /// </remarks>
    public abstract class GenericRuntime : CogsRuntime
    {

        #region Fields

        private static readonly ILog log = LogManager.GetLogger(typeof(GenericRuntime));

        private Dictionary<Type, EntityHandler> handlers = new Dictionary<Type, EntityHandler>();

        private Dictionary<Type, ComponentHandler> componentHandlers = new Dictionary<Type, ComponentHandler>();

        private int width;
        private int height;

        /// <summary>
        /// A delegate handed to native code must stay reachable for as long as native code may call
        /// it. Keeping it in an instance field ties its lifetime to this runtime.
        /// </summary>
        private ResourceFunctions.HierarchyChangeCallback hierarchyChangeCallback = HierarchyChangeCallbackFunction;

        private Bridge.NeedsUpdateCallback needsUpdateCallback = NeedsUpdateCallbackFunction;

        /// <summary>
        /// Maps each native context pointer to its runtime, so the static callbacks can route
        /// native notifications to the right instance. It is static, so it is shared by every
        /// runtime in the process.
        /// </summary>
        static Dictionary<IntPtr, GenericRuntime> instances = new Dictionary<IntPtr, GenericRuntime>();

        protected int contextInstance;

        protected IntPtr context;

        private CogsScene scene;
        private CogsEnvironment environment;
        private CogsDebug debug;
        private CogsResources resources;
        private CogsSettings settings;
        private CogsInput input;

        /// <summary>
        /// These delegates are static because the bridge functions they go to are process-wide. The
        /// fields keep them reachable for the life of the process.
        /// </summary>
        private static Bridge.LoggerCallback loggerCallback = Logger.LoggerCallback;
        private static Bridge.FileLineLoggerCallback fileLoggerCallback = Logger.FileLoggerCallback;
        private static Bridge.ReadbackCallback readbackCallback = ReadbackCallback;
        private static bool loggedReadbackCallbackFail = false;

        /// <summary>
        /// Holds both owned entities and proxies, keyed by native id.
        /// </summary>
        private Dictionary<UIntPtr, Entity> entitiesById = new Dictionary<UIntPtr, Entity>();

        static GenericRuntime()
        {
            Bridge.InitializeStatic();
        }

        /// <summary>
        /// Implements event handling for <see cref="Initialized"/>.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnInitialized(EventArgs e)
        {
            Initialized?.Invoke(this, e);
        }


        /// <summary>
        /// Occurs when the runtime has been initialized.
        /// </summary>
        public event EventHandler<EventArgs> Initialized;



        /// <summary>
        /// Gets the Services store.
        /// </summary>
        public ServiceStore Services { get; } = new ServiceStore();

        /// <summary>
        /// Initialize a new instance of the <see cref="GenericRuntime"/> class.
        /// </summary>
        public GenericRuntime()
        {
            environment = new CogsEnvironment(this);
            AddTypeHandler(new EntityHandler(this, ""), typeof(Entity));

            // This is registered before RegisterComponentTypes. GetComponentHandler only adds
            // missing entries, so this specialised handler is kept even if ComponentTypeMap.Types
            // lists SceneComponent.
            componentHandlers.Add(typeof(SceneComponent), new SceneComponentHandler(this, ComponentTypeMap.FieldNameMap, ComponentTypeMap.FieldTypeMap));

            AutoRegisterTypesInNamespace("Lormemex.Cogs", typeof(Entity));
            // This must run before InitializeMapping, which indexes componentHandlers directly and
            // throws KeyNotFoundException for any type without a handler.
            RegisterComponentTypes(ComponentTypeMap.Types, ComponentTypeMap.Names, ComponentTypeMap.FieldNameMap, ComponentTypeMap.FieldTypeMap);

            //Ensure index 0 == this 
            if (InitializeMapping(ComponentTypeMap.Types) != 0)
            {
                // indexedHandlers starts empty for each instance, so the first mapping gets index
                // 0. Mapped field access for the built-in components relies on extension index 0.
                throw new InvalidOperationException("Basic entities must be registered first");
            }
        }

        #endregion

        #region Properties

        protected bool DisableUpdateTrigger { get; set; }

        /// <summary>
        /// Gets a value indicating whether updates must be marshalled through <see cref="PerformUpdate"/>.
        /// </summary>
        public abstract bool InvokeRequired { get; }

        /// <summary>
        /// Gets the context associated with this runtime
        /// </summary>
        public IntPtr Context { get => context; }

        /// <summary>
        /// Gets the <see cref="IScene"/> of the runtime.
        /// </summary>
        public override IScene Scene => scene;

        /// <summary>
        /// Gets the <see cref="IEnvironment"/>.
        /// </summary>
        public override IEnvironment Environment => environment;

        /// <summary>
        /// Gets the width of the canvas.
        /// </summary>
        public override int Width => width;

        /// <summary>
        /// Gets the height of the canvas.
        /// </summary>
        public override int Height => height;

        /// <summary>
        /// Gets the <see cref="IDebug"/>.
        /// </summary>
        public override IDebug Debug => debug;

        /// <summary>
        /// Gets the <see cref="ISettings"/> object.
        /// </summary>
        public override ISettings Settings => settings;

        /// <summary>
        /// Gets the <see cref="IResources"/> object.
        /// </summary>
        public override IResources Resources => resources;

        /// <summary>
        /// Gets the <see cref="IInput"/> object.
        /// </summary>
        public override IInput Input => input;

        public Dictionary<Type, EntityHandler> Handlers { get => handlers; }
        internal Dictionary<Type, ComponentHandler> ComponentHandlers { get => componentHandlers; }

        public IntPtr InteropContext { get => context; }

        public override string LicenseText
        {
            get
            {
                IntPtr ptr = Bridge.GetLicenseText(context);
                // A null pointer yields an empty string, never null.
                return ptr != IntPtr.Zero ? Marshal.PtrToStringAnsi(ptr) : string.Empty;
            }
        }

        /// <summary>
        /// True during Reset, and from DestroyContext onward.
        /// </summary>
        internal bool ClearingContext { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Requests a new render update.
        /// </summary>
        public abstract override void TriggerUpdate();

        /// <summary>
        /// Performs the given update function in the update context.
        /// </summary>
        /// <param name="updateFunction">The function to perform.</param>
        public abstract void PerformUpdate(Action updateFunction);

        /// <summary>
        /// Defers the given update function to a later update.
        /// </summary>
        /// <param name="updateFunction">The function to defer.</param>
        public abstract void DeferUpdate(Action updateFunction);

        private static void ReadbackCallback(IntPtr context, string key, IntPtr value, int size)
        {
            if (instances.TryGetValue(context, out var runtime))
            {
                runtime.HandleReadbackCallback(key, value, size);
                return;
            }
            // The flag is static and never reset, so this failure is logged at most once per
            // process however often the callback fires.
            if (!loggedReadbackCallbackFail)
            {
                log.Error("Could not get runtime instance for readback callback.");
                loggedReadbackCallbackFail = true;
            }
        }

        private void HandleReadbackCallback(string key, IntPtr value, int size)
        {
            OnReadback(key, value, size);
        }

        public override bool LoadPermutations(string fileName)
        {
            return Bridge.LoadPermutations(context, fileName);
        }

        /// <summary>
        /// Load a scene into the runtime environment.
        /// </summary>
        /// <param name="fileName">The scene file name.</param>
        /// <param name="flags">Flags that control load operation.</param>
        /// <returns>True if the scene was loaded successfully.</returns>
        /// <see cref="Asset.LoadStringAsScene"/>
        /// <remarks>
        /// If there is no path information in <paramref name="fileName"/> the method tries
        /// to find the file in each of the paths specified in its <see cref="ISettings.PathList"/> setting in turn.
        /// </remarks>
        public override bool LoadScene(string fileName, AssetLoadFlags flags = AssetLoadFlags.None)
        {
            return Bridge.LoadScene(context, fileName, (int)flags);
        }

        /// <summary>
        /// Load an asset into an existing <see cref="IEntity"/>.
        /// </summary>
        /// <param name="fileName">The asset file name.</param>
        /// <param name="entity">The <see cref="IEntity"/> used as the root node of the loaded asset node hierarchy.</param>
        /// <param name="flags">Flags that control load operation.</param>
        /// <returns></returns>
        /// <remarks>
        /// If there is no path information in <paramref name="fileName"/> the method tries
        /// to find the file in each of the paths specified in its <see cref="ISettings.PathList"/> setting in turn.
        /// </remarks>
        public override bool LoadAsset(string fileName, Entity entity, AssetLoadFlags flags = AssetLoadFlags.None)
        {
            // A null entity is passed as NoInternalId.
            return Bridge.LoadAsset(context, fileName, entity != null ? entity.InternalId : Entity.NoInternalId, (int)flags);
        }

        /// <summary>
        /// Load an asset from string into an existing node.
        /// </summary>
        /// <param name="contents">The string containing the asset.</param>
        /// <param name="root">Optional. The <see cref="Entity"/> used as the root of the hierarchy.</param>
        /// <param name="flags">Flags that control load operation.</param>
        /// <returns></returns>
        /// <see cref="AssetLoadFlags"/>
        public override bool LoadAssetFromString(string contents, Entity root = null, AssetLoadFlags flags = AssetLoadFlags.None)
        {
            return Bridge.LoadAssetFromString(context, contents, root != null ? root.InternalId : Entity.NoInternalId, (int)flags);
        }

        /// <summary>
        /// Write an asset (scene) to file.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <param name="entity">The <see cref="IEntity"/> to store. Use null to store the entire scene.</param>
        /// <param name="flags">Flags that control this operation.</param>
        /// <returns></returns>
        public override bool WriteAsset(string fileName, Entity entity, AssetWriteFlags flags = AssetWriteFlags.None)
        {
            return Bridge.WriteAsset(context, fileName, entity != null ? entity.InternalId : Entity.NoInternalId, (int)flags);
        }

        /// <summary>
        /// Write a node hierarchy as a model.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <param name="entity">The root of the node hierarchy.</param>
        /// <returns></returns>
        /// <remarks>Models use GLB format.</remarks>
        public override bool WriteModel(string fileName, Entity entity)
        {
            // entity must be non-null; a null entity throws NullReferenceException here.
            if (entity.InternalId == Entity.NoInternalId)
            {
                throw new ArgumentException("Entity has no valid internal identifier.");
            }

            return Bridge.WriteModel(context, fileName, entity.InternalId);
        }

        /// <summary>
        /// Gets the <see cref="EnginePermutation"/> object with the specified name.
        /// </summary>
        /// <param name="name">The name of the permutation object to get.</param>
        /// <returns>The permutation object.</returns>
        public EnginePermutation GetEnginePermutation(string name)
        {
            // Each call builds a new object; no instance is cached.
            return new EnginePermutation(context, name);
        }

        /// <summary>
        /// Register a callback to transfer log messages from Cogs.Core to clients.
        /// </summary>
        protected void InitializeNativeLogging()
        {
            Bridge.SetLoggerCallback(loggerCallback);
            Bridge.SetFileLineLoggerCallback(fileLoggerCallback);
        }

        /// <summary>
        /// Initialize the context.
        /// </summary>
        /// <param name="windowHandle">The native handle to the window/canvas where the context is rendered.</param>
        /// <param name="width">The render area width.</param>
        /// <param name="height">The render are height.</param>
        /// <param name="config">Array of key-value pair strings for runtime configuration.</param>
        public virtual void InitializeContext(IntPtr windowHandle, int width, int height, string[] config = null)
        {
            this.width = width;
            this.height = height;
            // Arguments are flat key, value pairs, with the defaults placed first. config must
            // also alternate keys and values so the pairing stays aligned. Count is the number of
            // strings, not pairs.
            List<string> argList = new List<string>()
            {
                "renderer.useFixedFunction",
                "false",
                "window.inputEvents",
                "false" // Client should call ProcessMouseEvent() or ProcessKeyEvent() manually 
            };
            if (config != null)
            {
                argList.AddRange(config);
            }

            context = Bridge.InitializeContext(windowHandle, width, height, argList.ToArray(), argList.Count);
            // Registration happens before any callback is installed, so every callback fired from
            // here on can resolve this runtime. Dictionary.Add throws if the same context pointer
            // is already registered.
            instances.Add(context, this);

            ResourceFunctions.SetHierarchyChangeCallback(context, hierarchyChangeCallback);

            Bridge.SetReadbackCallback(context, readbackCallback);

            Bridge.SetUpdateCallback(context, needsUpdateCallback, context);

            // These objects exist only after a context is created. Before InitializeContext,
            // Scene, Debug, Input, Resources and Settings are null.
            debug = new CogsDebug(Context);
            input = new CogsInput(this);
            resources = new CogsResources(Context, this);
            scene = new CogsScene(Context, this);
            settings = new CogsSettings(Context, this);
            Services.Set(new Animation.AnimationManager(this));

            // Raised last, so handlers see a fully built runtime with its services set.
            OnInitialized(EventArgs.Empty);
        }

        /// <summary>
        /// Destroy the Cogs context.
        /// </summary>
        public virtual void DestroyContext()
        {
            // Nothing here sets this back to false, so it stays true after the context is
            // destroyed.
            ClearingContext = true;
            Services.Dispose();
            resources.Dispose();
            // Removing this runtime from the instance map before the native context is destroyed
            // means any callback fired during destruction finds no instance and only logs, instead
            // of reaching a runtime whose services are already disposed.
            instances.Remove(context);
            Bridge.DestroyContext(context);
            // Resize and Render check for a zero context, so after this they skip native work.
            context = IntPtr.Zero;
        }


        /// <summary>
        /// Occurs when the render area has been resized.
        /// </summary>
        public event EventHandler<ResizeEventArgs> Resized;

        /// <summary>
        /// Implements event handling for the <see cref="Resized"/> event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnResized(ResizeEventArgs e)
        {
            Resized?.Invoke(this, e);
        }

        /// <summary>
        /// Resize the render area.
        /// </summary>
        /// <param name="Width">The new area width.</param>
        /// <param name="Height">The new area height.</param>
        /// <remarks>
        /// This should be called any time the render area is resized.
        /// It will cause a <see cref="Resized"/> event.
        /// </remarks>
        protected internal void Resize(int Width, int Height)
        {
            // The size is stored even without a context, but Resized is raised and a frame
            // requested only once a context exists.
            width = Width;
            height = Height;
            if (context != IntPtr.Zero)
            {
                RenderFunctions.Resize(context, Width, Height);
                ResizeEventArgs e = new ResizeEventArgs();
                e.Width = width;
                e.Height = height;
                OnResized(e);
                TriggerUpdate();
            }
        }

        /// <summary>
        /// Execute a render frame.
        /// </summary>
        public void Render()
        {
            // True only while OnPreRender runs.
            DisableUpdateTrigger = true;
            OnPreRender();
            DisableUpdateTrigger = false;
            if (context != IntPtr.Zero)
            {
                // A true result requests another frame.
                if(RenderFunctions.Render(context))
                {
                    TriggerUpdate();
                }
            }
            // Runs even when there is no context.
            OnPostRender();
        }

        /// <summary>
        /// Without overwrite, an existing entry is left in place silently and the new handler is
        /// dropped.
        /// </summary>
        public void AddTypeHandler(EntityHandler handler, Type type, bool overwrite = false)
        {
            if (overwrite && handlers.ContainsKey(type))
            {
                handlers.Remove(type);
                handlers.Add(type, handler);
            }
            else if (!handlers.ContainsKey(type))
            {
                handlers.Add(type, handler);
            }
        }

        protected override void UpdateEntityCollection(EntityCollection entityCollection, EntityCollectionUpdatedEventArgs ea)
        {
        }

        protected override void OnEntityAdded(object sender, EntityAddedEventArgs ea)
        {
            // Events without an entity are ignored and trigger no update.
            if (ea.Entity == null)
            {
                return;
            }
            GetHandler(ea.Entity.GetType()).Add(ea.Entity, ea);
            TriggerUpdate();
        }

        protected override void OnEntityRemoved(object sender, EntityRemovedEventArgs ea)
        {
            if (ea.Entity == null)
            {
                return;
            }
            GetHandler(ea.Entity.GetType()).Remove(ea.Entity, ea);
            TriggerUpdate();
        }

        /// <summary>
        /// Walks up the base types, so the nearest registered ancestor wins. Entity is registered
        /// in the constructor, so every Entity subclass resolves.
        /// </summary>
        private EntityHandler GetHandler(Type type)
        {
            Type current = type;
            while (current != typeof(object))
            {
                EntityHandler handler;
                if (handlers.TryGetValue(current, out handler))
                {
                    return handler;
                }
                current = current.BaseType;
            }

            throw new KeyNotFoundException("No handler found for type " + current.Name);
        }

        internal void CreateEntity(string className, Entity entity)
        {
            if (Context == IntPtr.Zero)
            {
                throw new InvalidOperationException("Cannot create nodes when context is null.");
            }
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity), "Entity cannot be null.");
            }

            // When marshalled, whether creation has run by the time this method returns depends on
            // the derived PerformUpdate.
            if (InvokeRequired)
            {
                PerformUpdate(() =>
                {
                    CreateEntityInternal(className, entity);
                });
            }
            else
            {
                CreateEntityInternal(className, entity);

            }
        }

        private void CreateEntityInternal(string className, Entity entity)
        {
            entity.runtime = this;
            // NoInternalId means a new native entity is created. An existing id means the entity
            // wraps a native one it does not own and becomes a proxy.
            if (entity.InternalId == Entity.NoInternalId)
            {
                entity.InternalId = Bridge.CreateEntity(Context, className);
                if (entity.InternalId == Entity.NoInternalId)
                {
                    throw new InvalidOperationException("Failed to create entity.");
                }
                if (!string.IsNullOrEmpty(entity.Name))
                {
                    Bridge.SetEntityName(Context, entity.InternalId, entity.Name);
                }
                log.TraceFormat("Created entity name='{0}', class='{1}', internal id={2}.",
                    entity.Name, className, entity.InternalId);
            }
            else
            {
                entity.IsProxy = true;
                log.TraceFormat("Proxied existing entity name='{0}', class='{1}', internal id={2}.",
                    entity.Name, className, entity.InternalId);
            }

            // A proxy may already be in the map from CreateEntityProxy, so it is added only when
            // absent. An owned entity uses Add, which throws if the id is already mapped.
            if (entity.IsProxy)
            {
                // Only add if not adopted
                if (!entitiesById.ContainsKey(entity.InternalId))
                {
                    entitiesById.Add(entity.InternalId, entity);
                }
            }
            else
            {
                entitiesById.Add(entity.InternalId, entity);
            }
        }

        private void DestroyEntityInternal(Entity entity)
        {
            if (entity.InternalId == Entity.NoInternalId)
            {
                throw new ArgumentException("Entity has no valid internal identifier.");
            }

            // The proxy collection is emptied and detached before the native entity goes away, so
            // its members are released while their ids are still valid.
            EntityCollection col = entity.InternalSceneComponent?.InternalProxyCollection;
            if (col != null)
            {
                col.Clear();
                RemoveEntityCollection(col);
                entity.InternalSceneComponent.InternalProxyCollection = null;
            }

            if (!entity.IsProxy)
            {
                // Only destroy native entity if not a proxy
                Bridge.DestroyEntity(Context, entity.InternalId);
            }
            entitiesById.Remove(entity.InternalId);

            // After reset, the entity reads as unattached, and WriteModel and another destroy both
            // reject it with ArgumentException.
            entity.InternalId = Entity.NoInternalId;
            entity.ParentId = Entity.NoInternalId;
            log.TraceFormat("Destroyed entity name='{0}'.", entity.Name);
        }

        internal void DestroyEntity(Entity entity)
        {
            if (InvokeRequired)
            {
                PerformUpdate(() =>
                {
                    DestroyEntityInternal(entity);
                });
            }
            else
            {
                DestroyEntityInternal(entity);
            }
        }

        internal List<List<ComponentHandler>> IndexedHandlers { get => indexedHandlers; }

        /// <summary>
        /// The handler name is the type name, or "prefix.TypeName" when a prefix is given. For
        /// example, prefix "Ext" and type Mesh give "Ext.Mesh".
        /// </summary>
        private void AddHandler(Type type, string prefix = "")
        {
            if (String.IsNullOrEmpty(prefix))
            {
                // This uses the default overwrite of false, so a type that already has a handler
                // keeps it.
                AddTypeHandler(new EntityHandler(this, type.Name), type);
            }
            else
            {
                AddTypeHandler(new EntityHandler(this, prefix + "." + type.Name), type);
            }
        }

        /// <summary>
        /// Registers a list of entity types for known components in a latebound fashion based on reflection. Will overwrite
        /// previously set entries.
        /// </summary>
        /// <param name="name">Target namespace</param>
        /// <param name="assemblyType">Type to call GetAssembly with</param>
        /// <param name="prefix">Prefix to attach to the type path</param>
        public void AutoRegisterTypesInNamespace(string name, Type assemblyType, string prefix = "")
        {
            // This matches only public top-level classes whose namespace equals name exactly.
            // Sub-namespaces and nested types are excluded.
            foreach (var t in Assembly.GetAssembly(assemblyType).GetTypes()
                .Where(t => t.IsClass && t.IsPublic && t.Namespace == name)
                 .Where(t => t != typeof(Entity) && t.IsSubclassOf(typeof(Entity))))
            {
                AddHandler(t, prefix);
            }
        }

        /// <summary>
        /// Get-or-add: the first handler registered for a type is kept, and later registrations of
        /// that type return it.
        /// </summary>
        private ComponentHandler GetComponentHandler(Type type, string typeName, Dictionary<Type, string[]> fieldNameMap, Dictionary<Type, Type[]> fieldTypeMap)
        {
            ComponentHandler handler;
            if (!componentHandlers.TryGetValue(type, out handler))
            {
                handler = new ComponentHandler(this, type, typeName, fieldNameMap, fieldTypeMap );
                componentHandlers.Add(type, handler);
            }
            return handler;
        }

        /// <summary>
        /// Registers a list of components in a latebound fashion based on reflection. Will overwrite
        /// previously set entries.
        /// </summary>
        /// <param name="name">Target namespace</param>
        /// <param name="assemblyType">Type to call GetAssembly with</param>
        public void AutoRegisterComponentTypesInNamespace(string name, Type assemblyType, Dictionary<Type, string[]> fieldNameMap, Dictionary<Type, Type[]> fieldTypeMap)
        {
            foreach (var t in Assembly.GetAssembly(assemblyType).GetTypes()
                .Where(t => t.IsClass && t.IsPublic && t.Namespace == name)
                 .Where(t => t.IsSubclassOf(typeof(Component))))
            {
                GetComponentHandler(t, t.Name, fieldNameMap, fieldTypeMap);
            }

        }

        /// <summary>
        /// Specifically adds a range of types
        /// </summary>
        /// <param name="types"></param>
        /// <param name="names"></param>
        public void RegisterComponentTypes(Type[] types, Dictionary<Type, string> names, Dictionary<Type, string[]> fieldNameMap, Dictionary<Type, Type[]> fieldTypeMap)
        {
            foreach (var t in types)
            {
                // names must contain every type in types, or the indexer throws
                // KeyNotFoundException.
                GetComponentHandler(t, names[t], fieldNameMap, fieldTypeMap);
            }
        }

        /// <summary>
        /// Loads an extension module into the Cogs core.
        /// </summary>
        /// <param name="name">Name of the module to be loaded.</param>
        public static void LoadExtensionModule(string name)
        {
            // Static and not tied to a context, so a module load applies to the whole process.
            if (!Bridge.LoadExtensionModule(name))
            {
                throw new InvalidOperationException(name + " module not loaded.");
            }
        }

        public void CheckExtension(string key)
        {
            if (!Bridge.CheckExtension(key))
            {
                throw new InvalidOperationException(key + " extension not available. Check Cogs.Core build configuration.");
            }
        }

        public IntPtr GetExtensionSymbol(string extension, string symbol)
        {
            return Bridge.GetExtensionSymbol(extension, symbol);
        }

        private static void HierarchyChangeCallbackFunction(IntPtr context, UIntPtr entityId)
        {
            if (instances.TryGetValue(context, out var runtime))
            {
                runtime.HandleHierarchyChange(entityId);
                return;
            }
            log.Error("Could not get runtime instance for callback.");
        }

        private void HandleHierarchyChange(UIntPtr entityId)
        {
            // Ids not in entitiesById are ignored, so hierarchy changes on entities never seen by
            // this runtime do nothing.
            var entity = GetEntityById(entityId);
            if(entity == null)
            {
                return;
            }
            DeferUpdate(() =>
            {
                // The scene component is looked up when the deferred action runs, not when the
                // change is reported.
                var sceneComponent = entity.GetComponent<SceneComponent>();
                if (sceneComponent != null)
                {
                    sceneComponent.OnHierarchyChanged();
                }
            });
            TriggerUpdate();
        }

        private static void NeedsUpdateCallbackFunction(IntPtr context)
        {
            if (instances.TryGetValue(context, out var runtime))
            {
                runtime.TriggerUpdate();
                return;
            }
            log.Error("Could not get runtime instance for UpdateCallback.");
        }

        private Entity GetEntityById(UIntPtr entityId)
        {
            entitiesById.TryGetValue(entityId, out var entity);
            return entity;
        }

        internal Entity CreateFromTemplate(string templateName)
        {
            if (string.IsNullOrEmpty(templateName))
            {
                return new Entity();
            }

            // A type name that is not assembly-qualified is searched only in the calling assembly
            // and the core library. Types from other assemblies are found through the handler keys
            // below.
            var type = Type.GetType("Lormemex.Cogs." + templateName);
            if (type == null)
            {
                // Only an unambiguous match by simple name is used. With zero or several matches,
                // the entity falls back to a plain Entity.
                var matches = handlers.Where(e => e.Key.Name == templateName).Select(e => e.Key);
                if (matches.Count() == 1)
                {
                    type = matches.First();
                }
            }
            // Activator.CreateInstance needs a public parameterless constructor on the chosen
            // type.
            return (Activator.CreateInstance(type ?? typeof(Entity)) as Entity);
        }


        internal Entity CreateEntityProxy(UIntPtr entityId, Entity parent, bool takeOwnership = false)
        {
           var templatePtr = Bridge.GetEntityTemplate(context, entityId);
            string templateName = string.Empty;
            if (templatePtr != IntPtr.Zero)
            {
                templateName = Marshal.PtrToStringAnsi(templatePtr);
            }

            var entity = CreateFromTemplate(templateName);
            entity.runtime = this;
            entity.IsProxy = true;
            entity.InternalId = entityId;


            // With a parent given, only ParentId is set and Parent is left alone. Otherwise
            // unknown ancestors are proxied recursively, one level per call, up to the root, where
            // the parent id is NoInternalId.
            if (parent != null)
            {
                entity.ParentId = parent.InternalId;
            }
            else
            {
                UIntPtr parentId = Bridge.GetEntityParent(context, entityId);
                entity.ParentId = parentId;
                if (parentId != Entity.NoInternalId)
                {
                    parent = GetEntityFromId(parentId);
                    if (parent == null)
                    {
                        parent = CreateEntityProxy(parentId, null);
                    }
                    entity.Parent = parent;
                }
            }


            IntPtr namePtr = Bridge.GetEntityName(context, entityId);
            if (namePtr != IntPtr.Zero)
            {
                entity.Name = Marshal.PtrToStringAnsi(namePtr);
            }


            // The buffer holds 256 type ids. componentCount bounds the loop, so a count above 256
            // makes types[i] throw IndexOutOfRangeException.
            var types = new ushort[256];
            var componentCount = Bridge.GetComponents(context, entityId, types);
            for (int i = 0; i < componentCount; i++)
            {
                CreateAndAddComponent(entity, types[i]);
            }


            // The indexer overwrites any existing entry for this id. CreateEntityInternal instead
            // uses Add for owned entities, which throws on a duplicate.
            entitiesById[entityId] = entity;
            // IsProxy is always true at this point, so this yields !takeOwnership. With
            // takeOwnership the entity counts as owned, and DestroyEntityInternal will then
            // destroy the native entity.
            entity.IsProxy = !takeOwnership && entity.IsProxy;
            return entity;
        }

        /// <summary>
        /// This is a linear scan of all component handlers matching on TypeId. An unknown type id
        /// adds nothing and only logs a warning.
        /// </summary>
        private void CreateAndAddComponent(Entity entity, ushort typeId)
        {
            foreach (var handler in componentHandlers)
            {
                if (handler.Value.TypeId == typeId)
                {
                    // A component the entity already holds without a runtime, such as one added by
                    // its constructor, is reused so the entity does not end up with a duplicate.
                    var newComponent = entity.Components
                    .Where(e => e.Runtime == null && e.GetType() == handler.Value.Type)
                    .FirstOrDefault();

                    if (newComponent == null)
                    {
                        newComponent = (Activator.CreateInstance(handler.Value.Type) as Component);
                        entity.Components.Add(newComponent);
                        newComponent.Container = entity;
                    }

                    newComponent.Runtime = entity.Runtime;

                    return;
                }
            }
            log.Warning(string.Format("Could not create component for loaded Entity: ({0}) Name: {1} Component typeId:{2}", entity.GetType(), entity.Name, typeId));
        }


        #region Mapped bridge

        private List<List<ComponentHandler>> indexedHandlers = new List<List<ComponentHandler>>();

        /// <summary>
        /// Each call appends one list and returns its position, which becomes the extensionIndex.
        /// componentIndex is the position of the type within the array passed here.
        /// </summary>
        public int InitializeMapping(Type[] types)
        {
            List<ComponentHandler> handlers = new List<ComponentHandler>();
            foreach (var type in types)
            {
                handlers.Add(componentHandlers[type]);
            }

            indexedHandlers.Add(handlers);

            return indexedHandlers.Count - 1;
        }

        // Functions to set a field for an Entity (Doesn't matter which one), They all have integer indexes to find the right handler from the typesmaps
        public void SetField<T>(Entity e, int extensionIndex, int componentIndex, int fieldId, ref T value, T newValue)
        {
            // The managed backing field is updated immediately, even when the native write is
            // queued through PerformUpdate. The closure captures newValue rather than the ref.
            value = newValue;

            if (!InvokeRequired)
            {
                IndexedHandlers[extensionIndex][componentIndex].SetField<T>(e, fieldId, newValue);
            }
            else
            {
                PerformUpdate(() =>
                { IndexedHandlers[extensionIndex][componentIndex].SetField<T>(e, fieldId, newValue); });
            }
        }

        public void SetField(Entity e, int extensionIndex, int componentIndex, int fieldId, ref Vector3 value, Vector3 newValue)
        {
            value = newValue;

            if (!InvokeRequired)
            {
                IndexedHandlers[extensionIndex][componentIndex].SetField(e, fieldId, newValue);
            }
            else
            {
                PerformUpdate(() =>
                { IndexedHandlers[extensionIndex][componentIndex].SetField(e, fieldId, newValue); });
            }
        }

        public Vector3 GetField(Entity e, int extensionIndex, int componentIndex, int fieldId, ref Vector3 value)
        {
            // The read goes to the handler on the calling thread whether or not InvokeRequired is
            // set, and overwrites value.
            IndexedHandlers[extensionIndex][componentIndex].GetField(e, fieldId, ref value);
            return value;
        }

        public T GetField<T>(Entity e, int extensionIndex, int componentIndex, int fieldId, ref T value)
        {
            IndexedHandlers[extensionIndex][componentIndex].GetField<T>(e, fieldId, ref value);
            return value;
        }

        #endregion

        internal void SetName(Entity entity, string name)
        {
            Bridge.SetEntityName(Context, entity.InternalId, name);
        }

        public override Entity GetEntityFromId(UIntPtr id)
        {
            entitiesById.TryGetValue(id, out var entity);
            return entity;
        }

        /// <summary>
        /// ClearingContext stays true for the whole reset and is cleared in finally even if a step
        /// throws. The managed maps are emptied before the native context is cleared.
        /// </summary>
        public override void Reset()
        {
            ClearingContext = true;
            try
            {
                entitiesById.Clear();
                entityCollections.Clear();
                scene.Origin = Vector3d.Zero;
                Bridge.ClearContext(context);
                Bridge.SetupContext(context);
                // Bumped exactly once per reset.
                resources.Generation++;
                scene.Initialize();
                environment.Initialize();

            }
            finally
            {
                ClearingContext = false;
            }

        }

        public override void SetBackgroundColor(Color value)
        {
            RenderFunctions.SetBackgroundColor(Context, ref value);
        }



        #endregion
    }
}
