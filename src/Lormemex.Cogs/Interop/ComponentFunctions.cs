/*
 * Declares further native calls into the same library as Bridge, taking the same context and
 * entity ids. The four matrix getters fill a caller-owned Matrix4 through a reference,
 * GetVisibility returns a one-byte bool, and SendMessage passes a named message with an opaque
 * argument pointer.
 */
using Lormemex.Cogs.Math;
using System;
using System.Runtime.InteropServices;
using Lormemex.Cogs.Interop;

namespace Lormemex.Cogs.Interop
{
    public static class ComponentFunctions
    {
        /// <summary>
        /// The matrix is passed by reference, so native code writes straight into the caller's
        /// Matrix4, whose layout must match the native one.
        /// </summary>
        [DllImport(Bridge.cogsLibrary, EntryPoint = "getLocalTransform", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetLocalTransform(IntPtr context, UIntPtr entityId, ref Matrix4 value);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "getWorldTransform", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetWorldTransform(IntPtr context, UIntPtr entityId, ref Matrix4 value);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "getViewMatrix", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetViewMatrix(IntPtr context, UIntPtr entityId, ref Matrix4 value);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "getProjectionMatrix", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetProjectionMatrix(IntPtr context, UIntPtr entityId, ref Matrix4 value);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "getVisibility", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool GetVisibility(IntPtr context, UIntPtr entityId, int mask);

        /// <summary>
        /// The message goes out as an ANSI string and arg is passed through as a raw pointer, so
        /// its meaning and lifetime belong to the caller.
        /// </summary>
        [DllImport(Bridge.cogsLibrary, EntryPoint = "sendMessage", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SendMessage(IntPtr context, UIntPtr entityId, string message, IntPtr arg);
    }
}
