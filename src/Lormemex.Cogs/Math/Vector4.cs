using System.Runtime.InteropServices;

namespace Lormemex.Cogs.Math
{
    /// <summary>
    /// Four component single precision vector, laid out as the engine's vec4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Vector4
    {
        /// <summary>
        /// The fields must stay X, Y, Z, W so the sequential layout matches the engine's vec4.
        /// </summary>
        public float X;
        public float Y;
        public float Z;
        public float W;

        public Vector4(float x, float y, float z, float w)
        {
            X = x;
            Y = y;
            Z = z;
            W = w;
        }
    }
}
