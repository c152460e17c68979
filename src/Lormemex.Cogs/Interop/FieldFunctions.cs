/*
 * Declares the native entry points that read and write single component fields, one set/get pair
 * per value type, plus array-valued "Multi" variants. Every call names a field by four
 * coordinates: the engine context handle, the entity id, the component type id and the field id.
 * The last two are ushort ids of the kind TypeFunctions looks up by name. Scalars cross by value,
 * structs by reference so the native side works on the caller's memory, strings as ANSI character
 * pointers, and arrays as a pointer plus an explicit element count or capacity.
 */
using Lormemex.Cogs.Math;
using System;
using System.Runtime.InteropServices;

namespace Lormemex.Cogs.Interop
{
    /// <summary>
    /// Sets and gets component field values in the engine, one pair of functions per field type.
    /// </summary>
    public static class FieldFunctions
    {
        /// <summary>
        /// All imports use the Cdecl convention, so the caller cleans the stack; this must match
        /// how the native library exports these functions, or the stack is unbalanced after each
        /// call. The float crosses as a 32-bit value.
        /// </summary>
        [DllImport(Bridge.cogsLibrary, EntryPoint = "setFloatField", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetFloatField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, float value);

        /// <summary>
        /// Scalar getters hand back the field value as the return value, with nothing written into
        /// arguments.
        /// </summary>
        [DllImport(Bridge.cogsLibrary, EntryPoint = "getFloatField", CallingConvention = CallingConvention.Cdecl)]
        public static extern float GetFloatField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "setDoubleField", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetDoubleField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, double value);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "getDoubleField", CallingConvention = CallingConvention.Cdecl)]
        public static extern double GetDoubleField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId);

        /// <summary>
        /// int and uint are both 32 bits in C#; the signed and unsigned pairs differ only in how
        /// those bits are read on each side.
        /// </summary>
        [DllImport(Bridge.cogsLibrary, EntryPoint = "setIntegerField", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetIntegerField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, int value);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "getIntegerField", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetIntegerField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "setUIntegerField", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetUIntegerField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, uint value);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "getUIntegerField", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GetUIntegerField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId);

        /// <summary>
        /// long and ulong are always 64 bits in C#, independent of process bitness, unlike the
        /// UIntPtr entity ids.
        /// </summary>
        [DllImport(Bridge.cogsLibrary, EntryPoint = "setInt64Field", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetInt64Field(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, long value);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "getInt64Field", CallingConvention = CallingConvention.Cdecl)]
        public static extern long GetInt64Field(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "setUInt64Field", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetUInt64Field(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, ulong value);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "getUInt64Field", CallingConvention = CallingConvention.Cdecl)]
        public static extern ulong GetUInt64Field(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId);

        /// <summary>
        /// An entity-valued field stores another entity's id, passed as UIntPtr like entityId, so
        /// it is 4 bytes in a 32-bit process and 8 in a 64-bit one.
        /// </summary>
        [DllImport(Bridge.cogsLibrary, EntryPoint = "setEntityField", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetEntityField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, UIntPtr value);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "getEntityField", CallingConvention = CallingConvention.Cdecl)]
        public static extern UIntPtr GetEntityField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId);

        /// <summary>
        /// Without MarshalAs I1 a bool would be marshalled as a 4-byte Win32 BOOL; I1 sends a
        /// single byte, 0 for false and 1 for true.
        /// </summary>
        [DllImport(Bridge.cogsLibrary, EntryPoint = "setBoolField", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetBoolField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, [MarshalAs(UnmanagedType.I1)] bool value);

        /// <summary>
        /// The return value is also marshalled as one byte, so any nonzero byte from the native
        /// side reads as true.
        /// </summary>
        [DllImport(Bridge.cogsLibrary, EntryPoint = "getBoolField", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool GetBoolField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId);

        /// <summary>
        /// Struct values go by ref: the marshaller passes the address of the caller's Vector2
        /// rather than the value itself. The native side reads it through a pointer, so its memory
        /// layout must match the native type.
        /// </summary>
        [DllImport(Bridge.cogsLibrary, EntryPoint = "setVector2Field", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetVector2Field(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, ref Vector2 value);

        /// <summary>
        /// Struct getters return void and write the result into the referenced struct; C# requires
        /// a variable to be assigned before a ref call, so callers pass an initialised value that
        /// the call overwrites.
        /// </summary>
        [DllImport(Bridge.cogsLibrary, EntryPoint = "getVector2Field", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetVector2Field(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, ref Vector2 value);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "setVector3Field", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetVector3Field(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, ref Vector3 value);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "getVector3Field", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetVector3Field(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, ref Vector3 value);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "setVector4Field", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetVector4Field(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, ref Vector4 value);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "getVector4Field", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetVector4Field(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, ref Vector4 value);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "setQuaternionField", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetQuaternionField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, ref Quaternion value);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "getQuaternionField", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetQuaternionField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, ref Quaternion value);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "setMatrixField", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMatrixField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, ref Matrix4 value);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "getMatrixField", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetMatrixField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, ref Matrix4 value);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "setVector2dField", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetVector2dField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, ref Vector2d value);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "getVector2dField", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetVector2dField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, ref Vector2d value);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "setVector3dField", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetVector3dField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, ref Vector3d value);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "getVector3dField", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetVector3dField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, ref Vector3d value);

        /// <summary>
        /// CharSet.Ansi converts the managed UTF-16 string to a null-terminated narrow-character
        /// copy (the system ANSI code page on Windows) that lives only for the call; a null string
        /// arrives as a null pointer.
        /// </summary>
        [DllImport(Bridge.cogsLibrary, EntryPoint = "setStringField", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetStringField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, string value);

        /// <summary>
        /// Returns the raw native pointer rather than a string: with a string return type the
        /// marshaller would free the native buffer with CoTaskMemFree after copying it. The text is
        /// read from the pointer with Marshal.PtrToStringAnsi.
        /// </summary>
        [DllImport(Bridge.cogsLibrary, EntryPoint = "getStringField", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetStringField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId);

        /// <summary>
        /// Array setters pass a pointer to the first element, so the native side cannot see the
        /// array length; count tells it how many elements to take and should not exceed
        /// values.Length.
        /// </summary>
        [DllImport(Bridge.cogsLibrary, EntryPoint = "setMultiFloatField", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMultiFloatField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, float[] values, int count);

        /// <summary>
        /// [Out] makes the marshaller copy elements written by the native side back into the
        /// managed array; capacity tells the native side how many slots values has.
        /// </summary>
        [DllImport(Bridge.cogsLibrary, EntryPoint = "getMultiFloatField", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetMultiFloatField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, [Out] float[] values, int capacity);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "setMultiIntegerField", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMultiIntegerField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, int[] values, int count);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "getMultiIntegerField", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetMultiIntegerField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, [Out] int[] values, int capacity);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "setMultiUIntegerField", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMultiUIntegerField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, uint[] values, int count);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "getMultiUIntegerField", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetMultiUIntegerField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, [Out] uint[] values, int capacity);

        /// <summary>
        /// Arrays of vector structs cross as one contiguous block of elements, so each element's
        /// layout must match the native vector type.
        /// </summary>
        [DllImport(Bridge.cogsLibrary, EntryPoint = "setMultiVector2Field", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMultiVector2Field(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, Vector2[] values, int count);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "getMultiVector2Field", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetMultiVector2Field(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, [Out] Vector2[] values, int capacity);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "setMultiVector3Field", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMultiVector3Field(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, Vector3[] values, int count);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "getMultiVector3Field", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetMultiVector3Field(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, [Out] Vector3[] values, int capacity);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "setMultiVector4Field", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMultiVector4Field(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, Vector4[] values, int count);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "getMultiVector4Field", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetMultiVector4Field(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, [Out] Vector4[] values, int capacity);

        /// <summary>
        /// Entity arrays hold pointer-sized ids, so the element size follows process bitness like
        /// entityId.
        /// </summary>
        [DllImport(Bridge.cogsLibrary, EntryPoint = "setMultiEntityField", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMultiEntityField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, UIntPtr[] values, int count);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "getMultiEntityField", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetMultiEntityField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, [Out] UIntPtr[] values, int capacity);

        /// <summary>
        /// With CharSet.Ansi each element of values is converted to its own narrow-character
        /// string, and the native side receives an array of character pointers along with count.
        /// </summary>
        [DllImport(Bridge.cogsLibrary, EntryPoint = "setMultiStringField", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMultiStringField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, string[] values, int count);

        /// <summary>
        /// Strings come back as an IntPtr array of raw character pointers, each converted
        /// separately with Marshal.PtrToStringAnsi; the marshaller frees none of them.
        /// </summary>
        [DllImport(Bridge.cogsLibrary, EntryPoint = "getMultiStringField", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetMultiStringField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, [Out] IntPtr[] values, int capacity);
    }
}
