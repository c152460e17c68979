/*
 * Declares native calls that load resources, bind them to component fields by integer resource id,
 * manage search paths and registrations, and register a callback for hierarchy changes. Load
 * functions return int ids, and the field setters take int resource ids of the same type. Texture,
 * asset, model, buffer, mesh and material-instance fields each have their own setter, while one
 * getter reads any of them back.
 */
using System;
using System.Runtime.InteropServices;

namespace Lormemex.Cogs.Interop
{
    /// <summary>
    /// Resource functions of the engine: resource fields of components and hierarchy notifications.
    /// </summary>
    public static class ResourceFunctions
    {
        /// <summary>
        /// Native code calls this delegate with the Cdecl convention. The marshaller hands out a
        /// function pointer for the delegate instance, but the garbage collector does not see
        /// references held by native code. The instance passed to SetHierarchyChangeCallback must
        /// therefore stay referenced from managed code for as long as the native side may call it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void HierarchyChangeCallback(IntPtr context, UIntPtr entityId);

        /// <summary>
        /// Registers the callback for this context; it is invoked with the context handle and the
        /// id of the entity concerned.
        /// </summary>
        [DllImport(Bridge.cogsLibrary, EntryPoint = "setHierarchyChangeCallback", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetHierarchyChangeCallback(IntPtr context, HierarchyChangeCallback callback);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "setTextureField", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetTextureField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, int resourceId);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "setAssetField", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetAssetField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, int resourceId);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "setModelField", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetModelField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, int resourceId);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "setBufferField", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetBufferField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, int resourceId);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "setMeshField", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMeshField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, int resourceId);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "setMaterialInstanceField", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMaterialInstanceField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, int resourceId);

        /// <summary>
        /// One getter serves all the single-resource fields above, returning the stored id as an
        /// int whatever the resource kind.
        /// </summary>
        [DllImport(Bridge.cogsLibrary, EntryPoint = "getResourceField", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetResourceField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId);

        /// <summary>
        /// Material-instance array fields are addressed element by element, with index choosing the
        /// slot.
        /// </summary>
        [DllImport(Bridge.cogsLibrary, EntryPoint = "setMaterialInstanceArrayField", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMaterialInstanceArrayField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, int resourceId, int index);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "getMaterialInstanceArrayField", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetMaterialInstanceArrayField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, int index);

        /// <summary>
        /// String arguments here are converted to null-terminated narrow-character copies that live
        /// only for the call.
        /// </summary>
        [DllImport(Bridge.cogsLibrary, EntryPoint = "addSearchPath", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void AddSearchPath(IntPtr context, string path);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "registerResource", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void RegisterResource(IntPtr context, string key, string value);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "purgeResource", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void PurgeResource(IntPtr context, string path);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "loadTexture", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int LoadTexture(IntPtr context, int resourceId, string fileName, int flags);

        /// <summary>
        /// data is a raw pointer, so the caller must keep that memory valid and unmoved for the
        /// call. Because the native side sees only the address, size, dimensions and stride are
        /// passed separately.
        /// </summary>
        [DllImport(Bridge.cogsLibrary, EntryPoint = "loadTextureData", CallingConvention = CallingConvention.Cdecl)]
        public static extern int LoadTextureData(IntPtr context, int resourceId, IntPtr data, int size, int format, int width, int height, int stride, int flags);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "loadModel", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int LoadModel(IntPtr context, int resourceId, string fileName, int flags);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "loadMaterial", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int LoadMaterial(IntPtr context, string path);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "createMaterial", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CreateMaterial(IntPtr context, string name);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "loadMaterialInstance", CallingConvention = CallingConvention.Cdecl)]
        public static extern int LoadMaterialInstance(IntPtr context, int materialId);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "loadMesh", CallingConvention = CallingConvention.Cdecl)]
        public static extern int LoadMesh(IntPtr context);

        /// <summary>
        /// The managed name LoadAsset binds to the native export "loadAssetResource"; EntryPoint,
        /// not the method name, decides which export is called.
        /// </summary>
        [DllImport(Bridge.cogsLibrary, EntryPoint = "loadAssetResource", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int LoadAsset(IntPtr context, string fileName, int flags);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "loadBuffer", CallingConvention = CallingConvention.Cdecl)]
        public static extern int LoadBuffer(IntPtr context, int size);

        /// <summary>
        /// Returns a raw pointer to native buffer memory; managed code reaches its contents through
        /// Marshal.Copy or unsafe code.
        /// </summary>
        [DllImport(Bridge.cogsLibrary, EntryPoint = "getBufferData", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetBufferData(IntPtr context, int resourceId);
    }
}
