using System;
using System.Runtime.InteropServices;

namespace Lormemex.Cogs.Resources
{
    /// <summary>
    /// A typed view of a <see cref="Buffer"/> mapped from the engine.
    /// </summary>
    /// <typeparam name="T">Element type of the buffer.</typeparam>
    public class BufferView<T> : Buffer where T : struct
    {
        /// <summary>
        /// Gets the number of elements in the buffer.
        /// </summary>
        public int Count => Size / Marshal.SizeOf<T>();

        /// <summary>
        /// Gets or sets an element of the mapped buffer.
        /// </summary>
        public T this[int index]
        {
            get => Marshal.PtrToStructure<T>(Address(index));
            set => Marshal.StructureToPtr(value, Address(index), false);
        }

        private IntPtr Address(int index)
        {
            // An unmapped buffer and an out-of-range index both throw IndexOutOfRangeException.
            if (!Mapped || index < 0 || index >= Count)
            {
                throw new IndexOutOfRangeException();
            }
            // Offset in bytes, e.g. index 3 of a 12-byte struct is Data + 36.
            return Data + index * Marshal.SizeOf<T>();
        }
    }
}
