using System.Runtime.InteropServices;

namespace Lormemex.Cogs.Math
{
    /// <summary>
    /// 4x4 single precision matrix, laid out column-major as the engine's mat4:
    /// M11..M14 is the first column, and M41, M42, M43 hold the translation.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Matrix4
    {
        /// <summary>
        /// Field order is the memory order the engine reads; reordering fields changes the layout
        /// passed across the native boundary.
        /// </summary>
        public float M11, M12, M13, M14;
        public float M21, M22, M23, M24;
        public float M31, M32, M33, M34;
        public float M41, M42, M43, M44;

        public static readonly Matrix4 Identity = new Matrix4 { M11 = 1, M22 = 1, M33 = 1, M44 = 1 };
    }
}
