/*
 * Writes one field of a component on a native entity by switching on a FieldTypes value to the
 * matching interop setter. Scalars and structs are unboxed with direct casts. Sequences become
 * arrays passed with their length. Resource handles are reduced to their ResourceId, with
 * NoResourceId sent for a null or mismatched handle. For FieldTypes.Extension, SetComponentField
 * calls a callback registered through AddExtension, found by the value's runtime type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Lormemex.Cogs
{
  /// <summary>
  /// Encapsulation of `Properties` module used for generic synchronization between bridges.
  /// </summary>
  public static class FieldSetter
  {
    /// <summary>
    /// Commonly used value to indicate no-field type
    /// </summary>
    public static readonly ushort NoField = UInt16.MaxValue;

    /// <summary>
    /// Sent to the resource setters in place of a resource id when the value is null or not the
    /// expected handle type.
    /// </summary>
    public static readonly int NoResourceId = -1;

    /// <summary>
    /// Keyed by the exact runtime type of the value, so a callback registered for a base type does
    /// not match a derived one.
    /// </summary>
    static Dictionary<Type, Action<IntPtr, nuint, ushort, ushort, object>> callbacks = new Dictionary<Type, Action<IntPtr, nuint, ushort, ushort, object>>();

    /// <summary>
    /// Generic mechanism to implement fields in external libraries.
    /// </summary>
    /// <param name="type"></param>
    /// <param name="callback"></param>
    public static void AddExtension(Type type, Action<IntPtr, nuint, ushort, ushort, object> callback)
    {
      // Dictionary.Add throws ArgumentException if a callback is already registered for this type;
      // there is no way to replace one.
      callbacks.Add(type, callback);
    }

    /// <summary>
    /// Primitive field setter with no knowledge of object or field type. This function must be given a valid identifier for a field within a component.
    /// </summary>
    /// <param name="context">Context ptr.</param>
    /// <param name="entityId">Entity id.</param>
    /// <param name="componentId">Component type.</param>
    /// <param name="fieldId">Field id. This is not the same as the index of the field.</param>
    /// <param name="propertyValue">Value of property. Must be castable to the underlying type.</param>
    /// <param name="type">Field type. Use for selecting cast type and correct field setter.</param>
    public static void SetComponentField(IntPtr context, nuint entityId, ushort componentId, ushort fieldId, object propertyValue, FieldTypes type)
    {
      // NoField is the maximum ushort; rejecting it first keeps a failed field-name lookup from
      // reaching native code.
      if (fieldId == NoField)
      {
        throw new ArgumentException("No field id. Wrong field name?", nameof(fieldId));
      }

      switch (type)
      {
        case FieldTypes.MultiEntity:
          // OfType drops items that are not Entity, and a value that is not a sequence sends
          // nothing at all; the other multi cases likewise skip silently when the type does not
          // match.
          if (propertyValue is IEnumerable entities)
          {
            var internalIds = entities.OfType<Entity>().Select(e => e.InternalId).ToArray();
            Interop.FieldFunctions.SetMultiEntityField(context, entityId, componentId, fieldId, internalIds, internalIds.Length);
          }
          break;
        case FieldTypes.MultiFloat:
          if (propertyValue is IEnumerable<float> floats)
          {
            // An array is passed as is; any other sequence is copied once, so the length always
            // matches the array handed over.
            var floatArray = floats as float[] ?? floats.ToArray();
            Interop.FieldFunctions.SetMultiFloatField(context, entityId, componentId, fieldId, floatArray, floatArray.Length);
          }
          break;
        case FieldTypes.MultiInteger:
          if (propertyValue is IEnumerable<int> ints)
          {
            var intArray = ints as int[] ?? ints.ToArray();
            Interop.FieldFunctions.SetMultiIntegerField(context, entityId, componentId, fieldId, intArray, intArray.Length);
          }
          break;
        case FieldTypes.MultiUInteger:
          if (propertyValue is IEnumerable<uint> uints)
          {
            var uintArray = uints as uint[] ?? uints.ToArray();
            Interop.FieldFunctions.SetMultiUIntegerField(context, entityId, componentId, fieldId, uintArray, uintArray.Length);
          }
          break;
        case FieldTypes.MultiVector2:
          if (propertyValue is IEnumerable<Math.Vector2> vectors2)
          {
            var vector2Array = vectors2 as Math.Vector2[] ?? vectors2.ToArray();
            Interop.FieldFunctions.SetMultiVector2Field(context, entityId, componentId, fieldId, vector2Array, vector2Array.Length);
          }
          break;
        case FieldTypes.MultiVector3:
          if (propertyValue is IEnumerable<Math.Vector3> vectors3)
          {
            var vector3Array = vectors3 as Math.Vector3[] ?? vectors3.ToArray();
            Interop.FieldFunctions.SetMultiVector3Field(context, entityId, componentId, fieldId, vector3Array, vector3Array.Length);
          }
          break;
        case FieldTypes.MultiVector4:
          if (propertyValue is IEnumerable<Math.Vector4> vectors4)
          {
            var vector4Array = vectors4 as Math.Vector4[] ?? vectors4.ToArray();
            Interop.FieldFunctions.SetMultiVector4Field(context, entityId, componentId, fieldId, vector4Array, vector4Array.Length);
          }
          break;
        case FieldTypes.Entity:
          if (propertyValue is Entity entity)
          {
            Interop.FieldFunctions.SetEntityField(context, entityId, componentId, fieldId, entity.InternalId);
          }
          break;

        // Unboxing needs the exact boxed type: a boxed int given for a Float field throws
        // InvalidCastException rather than converting, and a null value throws
        // NullReferenceException.
        case FieldTypes.Float:
          Interop.FieldFunctions.SetFloatField(context, entityId, componentId, fieldId, (float)propertyValue);
          break;
        case FieldTypes.Double:
          Interop.FieldFunctions.SetDoubleField(context, entityId, componentId, fieldId, (double)propertyValue);
          break;
        case FieldTypes.Integer:
          Interop.FieldFunctions.SetIntegerField(context, entityId, componentId, fieldId, (int)propertyValue);
          break;
        case FieldTypes.UInteger:
          Interop.FieldFunctions.SetUIntegerField(context, entityId, componentId, fieldId, (uint)propertyValue);
          break;
        case FieldTypes.Integer64:
          Interop.FieldFunctions.SetInt64Field(context, entityId, componentId, fieldId, (long)propertyValue);
          break;
        case FieldTypes.UInteger64:
          Interop.FieldFunctions.SetUInt64Field(context, entityId, componentId, fieldId, (ulong)propertyValue);
          break;
        // An enum boxed with an int underlying type unboxes to int directly, so it goes through
        // the integer setter; an enum with another underlying type throws here.
        case FieldTypes.Enum:
          Interop.FieldFunctions.SetIntegerField(context, entityId, componentId, fieldId, (int)propertyValue);
          break;
        case FieldTypes.Vector2:
          var vector2 = (Math.Vector2)propertyValue;
          Interop.FieldFunctions.SetVector2Field(context, entityId, componentId, fieldId, ref vector2);
          break;
        case FieldTypes.Vector4:
          var vector4 = (Math.Vector4)propertyValue;
          Interop.FieldFunctions.SetVector4Field(context, entityId, componentId, fieldId, ref vector4);
          break;
        // FieldTypes.Vector takes a Vector3, and Rotation below takes a Quaternion; each struct is
        // passed to native code by ref.
        case FieldTypes.Vector:
          var vector3 = (Math.Vector3)propertyValue;
          Interop.FieldFunctions.SetVector3Field(context, entityId, componentId, fieldId, ref vector3);
          break;
        case FieldTypes.Rotation:
          var rotation = (Math.Quaternion)propertyValue;
          Interop.FieldFunctions.SetQuaternionField(context, entityId, componentId, fieldId, ref rotation);
          break;
        case FieldTypes.Matrix4:
          var matrix = (Math.Matrix4)propertyValue;
          Interop.FieldFunctions.SetMatrixField(context, entityId, componentId, fieldId, ref matrix);
          break;
        case FieldTypes.Bool:
          Interop.FieldFunctions.SetBoolField(context, entityId, componentId, fieldId, (bool)propertyValue);
          break;
        case FieldTypes.Color:
          // Colors have no setter of their own: the RGBA components become X, Y, Z, W of a
          // Vector4, which goes through the Vector4 setter.
          var colorVector = ((Math.Color)propertyValue).ToVector4();
          Interop.FieldFunctions.SetVector4Field(context, entityId, componentId, fieldId, ref colorVector);
          break;
        case FieldTypes.Vector2d:
          var vector2d = (Math.Vector2d)propertyValue;
          Interop.FieldFunctions.SetVector2dField(context, entityId, componentId, fieldId, ref vector2d);
          break;
        case FieldTypes.Vector3d:
          var vector3d = (Math.Vector3d)propertyValue;
          Interop.FieldFunctions.SetVector3dField(context, entityId, componentId, fieldId, ref vector3d);
          break;
        case FieldTypes.String:
          Interop.FieldFunctions.SetStringField(context, entityId, componentId, fieldId, (string)propertyValue);
          break;
        case FieldTypes.MultiString:
          // Unlike the other multi cases this is a direct cast, so a null or non-string sequence
          // throws instead of being skipped.
          var stringArray = ((IEnumerable<string>)propertyValue).ToArray();
          Interop.FieldFunctions.SetMultiStringField(context, entityId, componentId, fieldId, stringArray, stringArray.Length);
          break;

        case FieldTypes.Texture:
          var texture = (propertyValue as TextureHandle);
          // The as cast with its null fallback turns a null or wrongly typed value into
          // NoResourceId instead of throwing; the handle cases below do the same.
          Interop.ResourceFunctions.SetTextureField(context, entityId, componentId, fieldId, texture?.ResourceId ?? NoResourceId);
          break;
        case FieldTypes.Asset:
          var asset = (propertyValue as Resources.ResourceHandle);
          Interop.ResourceFunctions.SetAssetField(context, entityId, componentId, fieldId, asset?.ResourceId ?? NoResourceId);
          break;
        case FieldTypes.Model:
          var model = (propertyValue as Resources.ResourceHandle);
          Interop.ResourceFunctions.SetModelField(context, entityId, componentId, fieldId, model?.ResourceId ?? NoResourceId);
          break;
        case FieldTypes.Buffer:
          var buffer = propertyValue as BufferHandle;
          Interop.ResourceFunctions.SetBufferField(context, entityId, componentId, fieldId, buffer?.ResourceId ?? NoResourceId);
          break;
        case FieldTypes.Mesh:
          var mesh = propertyValue as MeshHandle;
          Interop.ResourceFunctions.SetMeshField(context, entityId, componentId, fieldId, mesh?.ResourceId ?? NoResourceId);
          break;
        case FieldTypes.MaterialInstance:
          var materialInstance = (propertyValue as MaterialInstanceHandle);
          Interop.ResourceFunctions.SetMaterialInstanceField(context, entityId, componentId, fieldId, materialInstance?.ResourceId ?? NoResourceId);
          break;
        case FieldTypes.MaterialInstances:
          var materialInstances = (propertyValue as MaterialInstanceHandle[]);
          // Exactly 16 slots are always written: with three handles, slots 0 to 2 get their ids
          // and slots 3 to 15 get NoResourceId, while handles past index 15 are ignored.
          for (int index = 0; index < 16; index++)
          {
            var item = materialInstances != null && index < materialInstances.Length ? materialInstances[index] : null;
            Interop.ResourceFunctions.SetMaterialInstanceArrayField(context, entityId, componentId, fieldId, item?.ResourceId ?? NoResourceId, index);
          }
          break;
        case FieldTypes.Extension:
          // A type with no registered callback throws KeyNotFoundException, and a null value
          // throws before the lookup.
          callbacks[propertyValue.GetType()].Invoke(context, entityId, componentId, fieldId, propertyValue);
          break;
        default:
          // Any FieldTypes value without a case ends here.
          throw new ArgumentException();
      }
    }
  }
}
