/*
 * Buffer holds an unmanaged data pointer, a mapped flag and a size, and hands out typed views over
 * them; Memory binds the Windows RtlMoveMemory copy.
 */
using System;
using System.Runtime.InteropServices;

namespace Lormemex.Cogs.Resources
{
    public class Buffer : BufferHandle
    {
        internal IntPtr Data;
        internal bool Mapped;
        internal int Size;

        /// <summary>
        /// The view copies the pointer value, not the bytes, so it reads the same memory.
        /// </summary>
        public BufferView<T> AsView<T>() where T : struct
        {
            return new BufferView<T>()
            {
                ResourceId = ResourceId,
                Loaded = Loaded,
                Data = Data,
                Mapped = Mapped,
                Size = Size,
                Resources = Resources
            };
        }
    }

    public class Asset : AssetHandle
    {

    }

    internal class Memory
    {
        [DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory")]
        internal static extern void CopyMemory(IntPtr Destination, IntPtr Source, uint Length);
    }

}
