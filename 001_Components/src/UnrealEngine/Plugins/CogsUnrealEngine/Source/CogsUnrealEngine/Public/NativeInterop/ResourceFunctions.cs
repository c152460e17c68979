using Lormemex.Cogs.Math;
using System;
using System.Runtime.InteropServices;

namespace Lormemex.Cogs.Interop
{
    /// <summary>
    /// Resource functions of the engine: resource fields of components and hierarchy notifications.
    /// </summary>
    public static class ResourceFunctions
    {
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void HierarchyChangeCallback(IntPtr context, UIntPtr entityId);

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

        [DllImport(Bridge.cogsLibrary, EntryPoint = "getResourceField", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetResourceField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "setMaterialInstanceArrayField", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMaterialInstanceArrayField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, int resourceId, int index);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "getMaterialInstanceArrayField", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetMaterialInstanceArrayField(IntPtr context, UIntPtr entityId, ushort componentId, ushort fieldId, int index);
    }
}
