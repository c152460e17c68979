/*
 * Declares native calls to resize the canvas, render a frame and set its background colour, all
 * taking the engine context first.
 */
using Lormemex.Cogs.Math;
using System;
using System.Runtime.InteropServices;

namespace Lormemex.Cogs.Interop
{
    /// <summary>
    /// Rendering and canvas functions of the engine.
    /// </summary>
    public static class RenderFunctions
    {
        [DllImport(Bridge.cogsLibrary, EntryPoint = "resize", CallingConvention = CallingConvention.Cdecl)]
        public static extern void Resize(IntPtr context, int width, int height);

        /// <summary>
        /// The result crosses as a single byte (I1), not the 4-byte default for bool.
        /// </summary>
        [DllImport(Bridge.cogsLibrary, EntryPoint = "render", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool Render(IntPtr context);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "setBackgroundColor", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetBackgroundColor(IntPtr context, ref Color color);
    }
}
