using System;
using System.Runtime.InteropServices;

namespace Lormemex.Cogs.Interop
{
    /// <summary>
    /// Look-ups of the engine's component type ids and field ids by name.
    /// </summary>
    public static class TypeFunctions
    {
        /// <summary>
        /// CharSet.Ansi passes the name as a null-terminated narrow string, so characters outside
        /// the ANSI code page do not arrive intact.
        /// </summary>
        [DllImport(Bridge.cogsLibrary, EntryPoint = "getComponentTypeId", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern ushort GetComponentTypeId(string name);

        [DllImport(Bridge.cogsLibrary, EntryPoint = "getFieldId", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern ushort GetFieldId(ushort componentId, string name);
    }
}
