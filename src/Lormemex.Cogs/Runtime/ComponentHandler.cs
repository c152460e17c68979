/*
 * Binds one .NET component type to its engine counterpart: the constructor resolves the engine
 * type id, then for each field index the engine field id and field kind, stored in parallel
 * arrays. Attach gives the component its back-references, hooks a dynamic component up to engine
 * messages, and then adds the component to the engine entity; Detach removes it. SetField and
 * GetField map a field index to the stored id and kind and skip entities that have no engine id.
 * GetField switches on the kind to call the matching typed getter and convert the result to T.
 * Subclasses override these members to special-case particular fields.
 */
using Lormemex.Cogs.Components;
using Lormemex.Cogs.Interop;
using Lormemex.Cogs.Math;
using Lormemex.Cogs.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Lormemex.Cogs.Runtime
{
    /// <summary>
    /// Connects one component type to the engine: adds its components to engine entities and
    /// sets and gets its fields through the engine's type and field ids.
    /// </summary>
    public class ComponentHandler
    {
        #region Fields

        /// <summary>
        /// Protected so subclasses reach the same runtime context and entity lookup.
        /// </summary>
        protected readonly GenericRuntime runtime;

        /// <summary>
        /// Kept for registering the dynamic type in each new context.
        /// </summary>
        private readonly string typeName;

        /// <summary>
        /// Engine field ids, indexed by the same field index callers pass to SetField and GetField.
        /// </summary>
        private readonly ushort[] fieldIds;

        /// <summary>
        /// Field kind for each index, parallel to fieldIds; both hold one entry per name in the
        /// name map.
        /// </summary>
        private readonly FieldTypes[] fieldTypes;

        /// <summary>
        /// Contexts that already have this dynamic type registered, so registration happens once
        /// per context per handler.
        /// </summary>
        private readonly HashSet<IntPtr> registeredContexts = new HashSet<IntPtr>();

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentHandler"/> class.
        /// </summary>
        /// <param name="runtime">The runtime that owns the handler.</param>
        /// <param name="type">The component type.</param>
        /// <param name="typeName">The engine's name of the component type.</param>
        /// <param name="fieldNameMap">The engine's field names of each component type, in field index order.</param>
        /// <param name="fieldTypeMap">The .NET field types of each component type, in field index order.</param>
        public ComponentHandler(GenericRuntime runtime, Type type, string typeName, Dictionary<Type, string[]> fieldNameMap, Dictionary<Type, Type[]> fieldTypeMap)
        {
            this.runtime = runtime;
            this.typeName = typeName;
            Type = type;
            // Resolved before the field ids because GetFieldId needs the type id.
            TypeId = TypeFunctions.GetComponentTypeId(typeName);

            fieldNameMap.TryGetValue(type, out var names);
            fieldTypeMap.TryGetValue(type, out var types);
            // A type missing from the name map gets no fields at all, so every field index is out
            // of range for it.
            names = names ?? new string[0];
            fieldIds = names.Select(name => TypeFunctions.GetFieldId(TypeId, name)).ToArray();
            // Each kind comes from the type map when it has an entry at that index; otherwise it
            // is Unknown. For example, 3 names and 2 types give [kind0, kind1, Unknown]. GetField
            // leaves an Unknown field untouched, because that kind falls to the default case.
            fieldTypes = names.Select((name, index) => types != null && index < types.Length ? API.FieldTypeMap.GetFieldType(types[index]) : FieldTypes.Unknown).ToArray();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the engine's id of the component type.
        /// </summary>
        public ushort TypeId { get; }

        /// <summary>
        /// Gets the component type.
        /// </summary>
        public Type Type { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Adds a component of an entity that exists in the engine to the engine entity.
        /// </summary>
        internal virtual void Attach(Entity entity, Component component)
        {
            // Container and Runtime are set before any engine call for this component.
            component.Container = entity;
            component.Runtime = runtime;
            if (component is DynamicComponent dynamicComponent)
            {
                // A dynamic component's type registration and message callback are made before
                // AddComponent for the entity.
                RegisterDynamic(entity, dynamicComponent);
            }
            Bridge.AddComponent(runtime.Context, entity.InternalId, TypeId);
        }

        /// <summary>
        /// Removes a component from the engine entity.
        /// </summary>
        internal virtual void Detach(Entity entity, Component component)
        {
            // An entity with no engine id has nothing to remove, so no Bridge call is made for it.
            if (entity.InternalId != Entity.NoInternalId)
            {
                Bridge.RemoveComponent(runtime.Context, entity.InternalId, TypeId);
            }
        }

        private void RegisterDynamic(Entity entity, DynamicComponent component)
        {
            IntPtr context = runtime.Context;
            // HashSet.Add returns false when the context is already present, which skips a repeat
            // registration.
            if (registeredContexts.Add(context))
            {
                Bridge.RegisterDynamicType(context, typeName, ulong.MaxValue);
            }

            // The six message ids are looked up by name in this context and captured by the
            // callback, so each message is matched by an int comparison.
            int initialize = Bridge.GetMessageId(context, "Initialize");
            int update = Bridge.GetMessageId(context, "Update");
            int postUpdate = Bridge.GetMessageId(context, "PostUpdate");
            int cleanup = Bridge.GetMessageId(context, "Cleanup");
            int entityCreated = Bridge.GetMessageId(context, "EntityCreated");
            int entityDestroyed = Bridge.GetMessageId(context, "EntityDestroyed");

            // Messages that match none of the six ids are ignored. For the entity messages, data
            // is widened through ulong to a UIntPtr entity id.
            Bridge.MessageCallback callback = (message, data) =>
            {
                if (message == initialize) component.Initialize();
                else if (message == update) component.Update();
                else if (message == postUpdate) component.PostUpdate();
                else if (message == cleanup) component.Cleanup();
                else if (message == entityCreated) component.EntityCreated((UIntPtr)(ulong)data);
                else if (message == entityDestroyed) component.EntityDestroyed((UIntPtr)(ulong)data);
            };
            // Keeps the delegate reachable from managed code, since the garbage collector does not
            // track references held on the native side.
            component.messageCallbackReference = callback;
            Bridge.RegisterMessageCallback(context, entity.InternalId, TypeId, callback);
        }

        /// <summary>
        /// Sets a field of the entity's component in the engine.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="fieldId">Index of the field in the component type.</param>
        /// <param name="value">The new value.</param>
        public virtual void SetField<T>(Entity entity, int fieldId, T value)
        {
            // Writes to an entity that is not yet in the engine are dropped without error.
            if (entity.InternalId == Entity.NoInternalId)
            {
                return;
            }
            // FieldSetter gets the engine field id and kind, not the caller's index.
            FieldSetter.SetComponentField(runtime.Context, entity.InternalId, TypeId, fieldIds[fieldId], value, fieldTypes[fieldId]);
        }

        /// <summary>
        /// Reads a field of the entity's component from the engine into <paramref name="value"/>.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="fieldId">Index of the field in the component type.</param>
        /// <param name="value">The value, replaced by the engine's value.</param>
        public virtual void GetField<T>(Entity entity, int fieldId, ref T value)
        {
            // With no engine entity, value keeps whatever the caller passed in.
            if (entity.InternalId == Entity.NoInternalId)
            {
                return;
            }

            IntPtr c = runtime.Context;
            UIntPtr e = entity.InternalId;
            ushort t = TypeId;
            ushort f = fieldIds[fieldId];
            object result;
            switch (fieldTypes[fieldId])
            {
                case FieldTypes.Float: result = FieldFunctions.GetFloatField(c, e, t, f); break;
                case FieldTypes.Double: result = FieldFunctions.GetDoubleField(c, e, t, f); break;
                case FieldTypes.Integer: result = FieldFunctions.GetIntegerField(c, e, t, f); break;
                case FieldTypes.UInteger: result = FieldFunctions.GetUIntegerField(c, e, t, f); break;
                case FieldTypes.Integer64: result = FieldFunctions.GetInt64Field(c, e, t, f); break;
                case FieldTypes.UInteger64: result = FieldFunctions.GetUInt64Field(c, e, t, f); break;
                case FieldTypes.Bool: result = FieldFunctions.GetBoolField(c, e, t, f); break;
                // The engine stores enums as ints; Enum.ToObject throws ArgumentException unless T
                // is an enum type.
                case FieldTypes.Enum: result = Enum.ToObject(typeof(T), FieldFunctions.GetIntegerField(c, e, t, f)); break;
                case FieldTypes.Vector2: { var v = new Vector2(); FieldFunctions.GetVector2Field(c, e, t, f, ref v); result = v; break; }
                case FieldTypes.Vector: { var v = new Vector3(); FieldFunctions.GetVector3Field(c, e, t, f, ref v); result = v; break; }
                case FieldTypes.Vector4: { var v = new Vector4(); FieldFunctions.GetVector4Field(c, e, t, f, ref v); result = v; break; }
                // Colors are read as a Vector4 and passed to Color in X, Y, Z, W order.
                case FieldTypes.Color: { var v = new Vector4(); FieldFunctions.GetVector4Field(c, e, t, f, ref v); result = new Color(v.X, v.Y, v.Z, v.W); break; }
                case FieldTypes.Rotation: { var v = new Quaternion(); FieldFunctions.GetQuaternionField(c, e, t, f, ref v); result = v; break; }
                case FieldTypes.Matrix4: { var v = new Matrix4(); FieldFunctions.GetMatrixField(c, e, t, f, ref v); result = v; break; }
                case FieldTypes.Vector2d: { var v = new Vector2d(); FieldFunctions.GetVector2dField(c, e, t, f, ref v); result = v; break; }
                case FieldTypes.Vector3d: { var v = new Vector3d(); FieldFunctions.GetVector3dField(c, e, t, f, ref v); result = v; break; }
                case FieldTypes.String: result = Marshal.PtrToStringAnsi(FieldFunctions.GetStringField(c, e, t, f)); break;
                case FieldTypes.MultiFloat: result = GetArray<float>(FieldFunctions.GetMultiFloatField, c, e, t, f); break;
                case FieldTypes.MultiInteger: result = GetArray<int>(FieldFunctions.GetMultiIntegerField, c, e, t, f); break;
                case FieldTypes.MultiUInteger: result = GetArray<uint>(FieldFunctions.GetMultiUIntegerField, c, e, t, f); break;
                case FieldTypes.MultiVector2: result = GetArray<Vector2>(FieldFunctions.GetMultiVector2Field, c, e, t, f); break;
                case FieldTypes.MultiVector3: result = GetArray<Vector3>(FieldFunctions.GetMultiVector3Field, c, e, t, f); break;
                case FieldTypes.MultiVector4: result = GetArray<Vector4>(FieldFunctions.GetMultiVector4Field, c, e, t, f); break;
                case FieldTypes.MultiString:
                    // Each string pointer is converted on its own, so a zero pointer becomes a
                    // null element.
                    result = GetArray<IntPtr>(FieldFunctions.GetMultiStringField, c, e, t, f).Select(pointer => Marshal.PtrToStringAnsi(pointer)).ToArray();
                    break;
                case FieldTypes.Entity: result = runtime.GetEntityFromId(FieldFunctions.GetEntityField(c, e, t, f)); break;
                case FieldTypes.MultiEntity:
                    result = GetArray<UIntPtr>(FieldFunctions.GetMultiEntityField, c, e, t, f).Select(id => runtime.GetEntityFromId(id)).ToArray();
                    break;
                case FieldTypes.Texture:
                case FieldTypes.Asset:
                case FieldTypes.Model:
                case FieldTypes.Buffer:
                case FieldTypes.Mesh:
                case FieldTypes.MaterialInstance:
                    // All six single-resource kinds share one resource-id getter and are looked up
                    // through the runtime's resources.
                    result = GetResource(ResourceFunctions.GetResourceField(c, e, t, f));
                    break;
                case FieldTypes.MaterialInstances:
                    {
                        // Reads a fixed 16 slots. The count is the last non-empty index plus one,
                        // so trailing empty slots are dropped but gaps before it are kept. For
                        // example, ids [5, empty, 7, empty, ...] give a count of 3, so the gap at
                        // index 1 stays in the array. If all slots are empty, FindLastIndex
                        // returns -1 and the count is 0.
                        var ids = Enumerable.Range(0, 16).Select(index => ResourceFunctions.GetMaterialInstanceArrayField(c, e, t, f, index)).ToArray();
                        int count = Array.FindLastIndex(ids, id => id != FieldSetter.NoResourceId) + 1;
                        // The `as` cast turns any resource that is not a MaterialInstance into a
                        // null element.
                        result = ids.Take(count).Select(id => GetResource(id) as MaterialInstance).ToArray();
                        break;
                    }
                default:
                    // Unhandled kinds, Unknown among them, return without touching value.
                    return;
            }
            // A result that is not a T, including null, becomes default(T). For example, reading a
            // Float field with T = double gives 0, since a boxed float is not a double.
            value = result is T typed ? typed : default(T);
        }

        private ResourceHandle GetResource(int id)
        {
            // Returns null when the runtime's resources are not CogsResources.
            return (runtime.Resources as CogsResources)?.GetResource(id);
        }

        /// <summary>
        /// Returns the element count. Called with null and 0 to ask for the size only.
        /// </summary>
        private delegate int ArrayGetter<TElement>(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, TElement[] values, int capacity);

        private static TElement[] GetArray<TElement>(ArrayGetter<TElement> getter, IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId)
        {
            // The first call asks for the size, and the second fills an array of exactly that
            // size.
            int count = getter(context, entityId, componentId, fieldId, null, 0);
            var values = new TElement[count];
            getter(context, entityId, componentId, fieldId, values, count);
            return values;
        }

        #endregion
    }
}
