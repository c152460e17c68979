using System.Runtime.InteropServices;

namespace Lormemex.Cogs.Math
{
    /// <summary>
    /// Two component integer vector, laid out as the engine's ivec2.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Vector2i
    {
        /// <summary>
        /// Field order X, Y matches the engine's ivec2 layout.
        /// </summary>
        public int X;
        public int Y;
    }
}
