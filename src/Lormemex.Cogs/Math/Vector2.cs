using System.Runtime.InteropServices;

namespace Lormemex.Cogs.Math
{
    /// <summary>
    /// Two component single precision vector, laid out as the engine's vec2.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Vector2
    {
        /// <summary>
        /// Field order X, Y is the memory layout the engine reads.
        /// </summary>
        public float X;
        public float Y;

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }
    }
}
